/*
 * Acts as a digit key on the parental gate. Start shows the key's number on its label and sets the
 * callback; each press passes that number to the gate.
 */
using UnityEngine;
using UnityEngine.UI;

public class NumPadButton : ButtonBase {

  public ParentalGate parentalGate;
  public int number;
  public Text numLabel;

	// Use this for initialization
	void Start () {

    callback = setNumber;
    numLabel.text = number.ToString();
    setEnable(true);
	}

  void setNumber() {
    parentalGate.setNumber(number);
    // Calls setEnable(true) after every press.
    setEnable(true);
  }
}
