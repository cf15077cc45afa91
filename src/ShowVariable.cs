/*
 * Each frame writes a formatted string to the Text on this object. Format's placeholders are
 * filled with public fields or properties that reflection reads by name from the Target's scripts.
 */
using UnityEngine;
using System.Reflection;
using UnityEngine.UI;

public class ShowVariable : MonoBehaviour {

    public GameObject Target;
    public string Format;
    public string[] VariableNames;

    private Text _label;
    void Start ()
    {
        _label = GetComponent<Text>();
    }

    void Update () {

        // The string array becomes the params argument list directly, so VariableNames[0] fills
        // {0}. For example, Format "{0}/{1}" with values 3 and 10 shows 3/10.
        var text = string.Format(Format, GetVarValues());
        if (_label != null)
        {
            _label.text = text;
        }
    }

    private string[] GetVarValues()
    {
        int i = 0;
        var vars = new string[VariableNames.Length];

        // Scripts are searched in component order, and the first one exposing a name wins, with a
        // field tried before a property. Names found nowhere stay null and format as empty text.
        foreach (MonoBehaviour component in Target.GetComponents<MonoBehaviour>())
        {
            System.Type TargetType = component.GetType();
            for (int n = 0; n < VariableNames.Length; n++)
            {
                var varName = VariableNames[n];
                if (vars[n] != null)
                    continue; // an earlier script already gave it
                var fi = TargetType.GetField(varName);
                if (fi != null)
                {
                    vars[n] = fi.GetValue(component).ToString();
                    i++;
                }
                else
                {
                    var pi = TargetType.GetProperty(varName);
                    if (pi != null)
                    {
                        vars[n] = pi.GetValue(component, null).ToString();
                        i++;
                    }
                }
            }
        }
        if (i != VariableNames.Length)
        {
            Debug.Log(string.Format("Couldn't find all variables (found {0}/{1})", i, VariableNames.Length));
        }
        return vars;
    }
}
