/*
 * Singleton that opens and closes three popups: a notification, a yes/no prompt and a purchase
 * panel. isYes is true only after Accept or AcceptPurchase, and any other open, close, cancel or
 * restore call resets it to false. The purchase actions also forward to GameManager's buy and
 * restore handlers.
 */
using UnityEngine;

public class CautionUI : MonoBehaviour {

	public static CautionUI Instance { get; private set; }

	public GameObject parentNotification;
	public GameObject parentYesNo;
	public GameObject parentPurchase;

	public bool isYes{ get; private set; }

	public UILabel notificationCautionLabel;
	public UILabel yesNoCautionLabel;


	void Awake () {

		Instance = this;
	}

	public void OpenNotification(string text){

		isYes = false;

		notificationCautionLabel.text = text;
		NGUITools.SetActiveSelf(parentNotification, true);
	}

	public void Close(){

		isYes = false;

		NGUITools.SetActiveSelf(parentNotification, false);
	}

	public void OpenYesNo(string text){

		isYes = false;

		yesNoCautionLabel.text = text;
		NGUITools.SetActiveSelf(parentYesNo, true);
	}

	public void Cancel(){
		
		isYes = false;

		NGUITools.SetActiveSelf(parentYesNo, false);
	}

	public void Accept(){
		
		isYes = true;

		NGUITools.SetActiveSelf(parentYesNo, false);
	}

	public void OpenPurchase(){
		
		isYes = false;

		NGUITools.SetActiveSelf(parentPurchase, true);
	}

	public void ClosePurchase(){
		
		isYes = false;

		NGUITools.SetActiveSelf(parentPurchase, false);
	}

	public void AcceptPurchase(){
		
		isYes = true;

		NGUITools.SetActiveSelf(parentPurchase, false);

		// Runs after the panel is hidden and isYes is set.
		GameManager.Instance.OnClickBuyInApp();
	}
	public void RestorePurchase(){
		
		isYes = false;
		
		NGUITools.SetActiveSelf(parentPurchase, false);
		
		GameManager.Instance.OnClickRestorePurchase();
	}
}
