/*
 * Empty handlers for colour and input-mode changes that ignore the given index.
 */
using UnityEngine;
using UnityEngine.UI;

public class JoinGame : MonoBehaviour
{

    public void OnColorChanged(int value) {

    }

    public void OnInputModeChanged(int value) {

    }
}
