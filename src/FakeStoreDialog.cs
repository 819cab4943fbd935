/*
 * Shows a purchase confirmation panel for one product ID and turns the player's choice into a
 * payment result. ButItem fills in the message and wires OK to the success callback and Cancel to
 * the fail callback. Each button sends an empty message and then destroys the dialog object.
 */
using System;
using com.norriria.gameworks;
using UnityEngine;
using UnityEngine.UI;

public class FakeStoreDialog : MonoBehaviour
{
	const string mDefaultMsg = "Buy {@@purchase_id} ?";

    private Text mDialogTitle;
    private Text mDialogMessage;

    private Button mButtonOK;
    private Button mButtonCancel;
    

	Action<IPaymentCallbackMsg> t_successCallback;
	Action<IPaymentCallbackMsg> t_failCallback;

	/// <summary>
	/// Finds the four UI parts by fixed child paths under DialogPanel. If a child is missing, Find
	/// returns null and the GetComponent call throws.
	/// </summary>
	void InitComponents ()
    {
        mDialogTitle = transform.Find("DialogPanel/DialogTitle").GetComponent<Text>();
        mDialogMessage = transform.Find("DialogPanel/DialogMessage").GetComponent<Text>();
        mButtonOK = transform.Find("DialogPanel/ButtonOK").GetComponent<Button>();
        mButtonCancel = transform.Find("DialogPanel/ButtonCancel").GetComponent<Button>();
    }

    // Use this for initialization
    void Start ()
    {
	    InitComponents();
    }

    // Update is called once per frame
    void Update () {
	    
    }

    public void SetTitle(string title)
    {
        this.mDialogTitle.text = title;
    }

	public void ButItem(string currentProductID, Action<IPaymentCallbackMsg> successCallback,
		Action<IPaymentCallbackMsg> failCallback) {
		// Called here because ButItem runs right after Instantiate, before Start has filled the
		// fields.
		InitComponents ();
        // For product ID gem_pack the message becomes "Buy gem_pack ?".
        this.mDialogMessage.text = mDefaultMsg.Replace("{@@purchase_id}", currentProductID);
		t_successCallback = successCallback;
		t_failCallback = failCallback;

        this.mButtonOK.onClick.AddListener(() => {
            t_successCallback(new PaymentCallbackMsg(String.Empty));
            GameObject.Destroy(gameObject);
        });
		
		this.mButtonCancel.onClick.AddListener(() => {
			t_failCallback(new PaymentCallbackMsg(String.Empty));
			GameObject.Destroy(gameObject);
        });
	}

	private void ConfirmPurchase() {
		t_successCallback(new PaymentCallbackMsg(String.Empty));
		GameObject.Destroy(gameObject);
	}
	private void CancelPurchase() {
		t_failCallback(new PaymentCallbackMsg(String.Empty));
		GameObject.Destroy(gameObject);
	}
}
