/*
 * Holds virtual axis and button values in static dictionaries, so every caller in the app shares
 * one set. On-screen controls write these values and any code can read them by name.
 */
using UnityEngine;
using System.Collections.Generic;

public class CInput : MonoBehaviour {
    
    private static Dictionary<string, float> inputs = new Dictionary<string, float>();
    private static Dictionary<string, bool> inputs_btn = new Dictionary<string, bool>();


    /// <summary>
    /// An unknown name is added with a default of 0, so a read never throws. For example,
    /// GetAxis("Vertical") before any SetAxis returns 0.
    /// </summary>
    public static float GetAxis(string _axis) {

        // check in dictionary
        if (!inputs.ContainsKey(_axis))
        {
            inputs.Add(_axis, 0.0f);
        }
        return inputs[_axis];
        
    }

    public static void SetAxis(string _axis, float _value)
    {

        // check in dictionary
        if (!inputs.ContainsKey(_axis))
        {
            inputs.Add(_axis, 0.0f);
        }
        inputs[_axis] = _value;

    }


    /// <summary>
    /// Buttons follow the same pattern, with false as the default.
    /// </summary>
    public static bool GetButton(string button)
    {
        // check in dictionary
        if (!inputs_btn.ContainsKey(button))
        {
            inputs_btn.Add(button, false);
        }

        return inputs_btn[button];
    }

    public static void SetButton(string button, bool _value)
    {
        // check in dictionary
        if (!inputs_btn.ContainsKey(button))
        {
            inputs_btn.Add(button, false);
        }

        inputs_btn[button] = _value;
    }

}
