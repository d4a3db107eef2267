using TMPro;
using UnityEngine;

/// <summary>
/// Shows "v" followed by Application.version in the TextMeshProUGUI on the same object when Start
/// runs.
/// </summary>
public class GameVersion : MonoBehaviour {
	private void Start() {
		GetComponent<TextMeshProUGUI>().SetText("v" + Application.version);
	}
}
