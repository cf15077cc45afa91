/*
 * Runs one link of a chain of tutorial steps: enabling the object checks a once-only key and every
 * SineQuaNon, then says the text, runs each WorkStep and hands off to NextStep. Either phase can
 * instead wait for a StepInVerified or StepOutVerified message from sibling components. Activating
 * NextStep fires its OnEnable, which runs its own ReadyToStepIn, so skipped steps still move the
 * chain on.
 */
using UnityEngine;
using System;

public class TutorialStep : MonoBehaviour, IDisposable
{
    public TutorialPanel TutoPanel;
    public string TextToSay;
    public TutorialPanel.Characters Character;
    public TutorialPanel.Panels WhichPanel;
    public TutorialStep NextStep;

    [Tooltip("The panel will fade into the screen")]
    public bool FadeIn;
    [Tooltip("The panel will fade out of the screen")]
    public bool FadeOut;
    [Tooltip("This object will be activated when stepping in, and deactivated when stepping out")]
    public GameObject ActivateWhenSteppingIn;
    [Tooltip("This object will be deactivated when stepping in, and activated when stepping out")]
    public GameObject DeactivateWhenSteppingIn;
    [Tooltip("On StepIn, the step will wait for a 'ConditionVerified' message to actually start.")]
    public bool StepInOnCondition;
    [Tooltip("On StepOut, the step will wait for a 'StepOutVerified' message to actually start.")]
    public bool StepOutOnCondition;

    [Tooltip("If given a key, this step will be played only once in the game, and will skip to the next step instead.")]
    public string StepKey;

    /// <summary>
    /// Set only while waiting; the Verified handlers ignore messages that arrive at any other time,
    /// so early or repeated messages do nothing.
    /// </summary>
    bool _waitingForStepInCondition, _waitingForStepOutCondition;

    void Awake () 
    {
        _waitingForStepInCondition = false;
        _waitingForStepOutCondition = false;
        // Starts hidden so it appears only once the step actually steps in.
        if (ActivateWhenSteppingIn)
            ActivateWhenSteppingIn.SetActive(false);
    }

    void OnEnable()
    {
        ReadyToStepIn();
    }

    public void ReadyToStepIn()
    {
        // StepOut stores 1 under StepKey; an unset key reads as 0, so the step plays the first
        // time.
        if (!string.IsNullOrEmpty(StepKey)
            && PlayerPrefs.GetInt(StepKey) == 1)
        {
            if (NextStep)
                NextStep.gameObject.SetActive(true);
            gameObject.SetActive(false);
            return;
        }

        // Every SineQuaNon must pass; the first failing one skips the step the same way a seen key
        // does.
        var qnons = GetComponents<SineQuaNon>();
        foreach ( var qnon in qnons ) {
            if ( !qnon.Query() ) {
                if ( NextStep ) {
                    NextStep.gameObject.SetActive( true );
                }
                gameObject.SetActive( false );
                return;
            }
        }

        if (!StepInOnCondition) {
            StepIn ();
        }
        else {
            _waitingForStepInCondition = true;
        }
    }

    void StepInVerified()
    {
        if (!_waitingForStepInCondition)
            return;
        _waitingForStepInCondition = false;
        StepIn();
    }

    void StepIn()
    {
        if (ActivateWhenSteppingIn)
            ActivateWhenSteppingIn.SetActive(true);
        if (DeactivateWhenSteppingIn)
            DeactivateWhenSteppingIn.SetActive(false);
        TutoPanel.Say(TextToSay, Character, WhichPanel);
        if (FadeIn)
            TutoPanel.FadeIn(WhichPanel);
        // Work steps run after the text is said; without StepOutOnCondition, WorkStepIn and
        // WorkStepOut run within this same call.
        foreach ( var worker in GetComponents<WorkStep>() ) {
            worker.WorkStepIn();
        }
        ReadyToStepOut();
    }

    void ReadyToStepOut()
    {
        if (StepOutOnCondition) {
            _waitingForStepOutCondition = true;
        } else {
            StepOut ();
        }
    }

    void StepOutVerified()
    {
        if (!_waitingForStepOutCondition)
            return;
        _waitingForStepOutCondition = false;
        StepOut();
    }

    void StepOut()
    {
        if (FadeOut)
            TutoPanel.FadeOut(WhichPanel);
        if (ActivateWhenSteppingIn)
            ActivateWhenSteppingIn.SetActive(false);
        if (DeactivateWhenSteppingIn)
            DeactivateWhenSteppingIn.SetActive(true);
        foreach ( var worker in GetComponents<WorkStep>() ) {
            worker.WorkStepOut();
        }
        if (!string.IsNullOrEmpty(StepKey))
            PlayerPrefs.SetInt(StepKey, 1);
        // Without NextStep this object stays active and the chain ends here.
        if (NextStep) {
            gameObject.SetActive( false );
            NextStep.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Destroys this step and, through NextStep.Dispose, every following step in the chain.
    /// </summary>
    public void Dispose()
    {
        if (NextStep)
            NextStep.Dispose();
        Destroy(gameObject);
    }
}
