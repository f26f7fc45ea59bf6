/*
 * Registers itself with Runner on waking, keeps the last modal title and message, and only logs
 * them with the duration.
 */
using UnityEngine;

public class Gui : MonoBehaviour {

  public string modalTitle;
  public string modalMessage;

  void Awake() {
    Runner.Instance.gui = this; // tie it in
  }

  public void ModalShow(string message, string title, float seconds) {
    modalTitle = title;
    modalMessage = message;
    Debug.Log(title + ": " + message + " (" + seconds + "s)");
  }
}
