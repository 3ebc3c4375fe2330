/*
 * Turns a control-scheme name into five keys and a colour name into a Color. Every key array is
 * ordered left, right, up, down, fire, matching the index constants that PlayerController uses. An
 * unknown scheme logs an error and returns null, and an unknown colour gives opaque white.
 */
using UnityEngine;

public static class InputSetup
{
    /// <summary>
    /// These are positions in each array that GetInputs returns.
    /// </summary>
    public static readonly int leftIndex=0,rightIndex=1,upIndex=2,downIndex=3,fireIndex=4;

    public static KeyCode[] GetInputs(string keys) {
        KeyCode[] wasdKeys = new KeyCode[]
        {KeyCode.A, KeyCode.D, KeyCode.W, KeyCode.S, KeyCode.Q};

        KeyCode[] ikjlKeys = new KeyCode[]
        {KeyCode.J, KeyCode.L, KeyCode.I, KeyCode.K, KeyCode.U};

        KeyCode[] fcxvKeys = new KeyCode[]
        {KeyCode.X, KeyCode.V, KeyCode.F, KeyCode.C, KeyCode.G};

        KeyCode[] arrowKeys = new KeyCode[]
        {KeyCode.LeftArrow, KeyCode.RightArrow, KeyCode.UpArrow, KeyCode.DownArrow, KeyCode.Period};
        // Matching is exact and case-sensitive. The "WSAD" scheme still uses the left, right, up,
        // down, fire order of A, D, W, S, plus Q.
        switch (keys)
        {
            case "WSAD":
                return wasdKeys;
            case "IKJL":
                return ikjlKeys;
            case "FCXV":
                return fcxvKeys;
            case "Arrows":
                return arrowKeys;
            default:
                Debug.Log("InputError: Invalid controls request.");
                return null;
        }
    }

        /// <summary>
        /// Components are RGBA from 0 to 1, so Orange is full red plus half green.
        /// </summary>
        public static Color GetColor(string name)
        {
            switch (name)
            {
                case "Yellow":
                    return new Color(1, 1, 0, 1);
                case "Orange":
                    return new Color(1, 0.5f,0, 1);
                case "Red":
                    return new Color(1, 0, 0, 1);
                case "Pink":
                    return new Color(1, 0f, 0.67f, 1);
                case "Purple":
                    return new Color(1, 0, 1, 1);
                case "Blue":
                    return new Color(0, 0, 1, 1);
                case "Cyan":
                    return new Color(0, 1, 1, 1);
                case "Green":
                    return new Color(0, 1, 0, 1);
                default:
                    return new Color(1, 1, 1, 1);
            }
    }
}
