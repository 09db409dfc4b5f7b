/*
 * A message box built from child objects. Show and Hide switch every child on or off and record
 * the state that isShowing reports. SetType turns off the buttons a type does not use, and
 * SetMessage writes the text. Yes and No forward to the listener given through SetListener, then
 * hide the box.
 */
using UnityEngine;

public class PurchaseDialog : MonoBehaviour 
{	
	public PurchaseDialog.DialogTypeEnum Dialog;
	private IPurchaseDialogListener listener;
	
	private bool isShowingDialog = false;
	
	public enum DialogTypeEnum
	{
		OK,
		YESNO
	}
	
	// Use this for initialization
	void Start () 
	{	
		SetType(Dialog);
		
		Hide();
	}
	
	/// <summary>
	/// Only deactivates buttons, never activates them, so it must follow Show; YESNO relies on Show
	/// having turned Yes and No on.
	/// </summary>
	public void SetType(DialogTypeEnum type)
	{
		if (type == DialogTypeEnum.OK)
		{			
			transform.FindChild("Button_Yes").gameObject.active = false;
			transform.FindChild("Button_No").gameObject.active = false;
		}
		else if (type == DialogTypeEnum.YESNO)
		{
			transform.FindChild("Button_Ok").gameObject.active = false;
		}
	}
	
	public void SetListener(IPurchaseDialogListener objListener)
	{
		listener = objListener;
	}
	
	public void Show()
	{			
		isShowingDialog = true;
		
		for (int i = 0; i < transform.GetChildCount(); i++)
		{		
			GameObject child = transform.GetChild(i).gameObject;
			child.active = true;
		}	
	}
	
	public void Hide()
	{		
		isShowingDialog = false;
		
		for (int i = 0; i < transform.GetChildCount(); i++)
		{		
			GameObject child = transform.GetChild(i).gameObject;
			child.active = false;
		}
	}
	
	public void SetMessage(string message)
	{
		transform.FindChild("Message").GetComponent<SpriteText> ().Text = message;
	}
	
	void ButtonYes()
	{
		Debug.Log("Yes Pressed!");
		listener.ConfirmPurchase();
		Hide();
	}
	
	void ButtonNo()
	{
		Debug.Log("No Pressed!");
		listener.CancelPurchase();
		Hide();
	}
	
	void ButtonOk()
	{			
		Debug.Log("Hiding dialog!");
		Hide();
	}
	
	public bool isShowing()
	{
		return isShowingDialog;
	}
}
