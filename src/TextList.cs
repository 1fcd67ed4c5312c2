using UnityEngine;

/// <summary>
/// Marks the UI root whose texts are language texts; UIControler keeps a reference to it.
/// </summary>
public class TextList : MonoBehaviour {
}
