/*
 * Plays queued UI events one at a time: Dequeue starts the next event and subscribes to its
 * finished event, whose handler schedules the following Dequeue after the reported delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public interface UIQueueableEvent
{
	event UIEventQueue.OnUiEventFinishedHandler OnUiEventFinished;
	void GetDelayAfter();
	void StartUiEvent();
	void EndUiEvent();
}

public class UIEventQueue : MonoBehaviour
{
	public delegate void OnUiEventFinishedHandler(float delayAfter);
	private readonly Queue<UIQueueableEvent> _queue = new Queue<UIQueueableEvent>();

	private void Start ()
	{
		// Instance stays null until Start runs, so earlier callers cannot reach the queue.
		Instance = this;
	}

	public static UIEventQueue Instance { get; private set; }

	public void Dequeue()
	{
		if (Instance._queue.Count <= 0)
			return;
		var evt = _queue.Dequeue();
		evt.OnUiEventFinished += Instance.UIEventCompletedHandler;
		evt.StartUiEvent();
	}

	void UIEventCompletedHandler(float delay)
	{
		Invoke("Dequeue", delay);
	}

	public void Queue()
	{
		
	}
}
