/*
 * Opens a door when the player presses PushBtn inside this trigger. The press disables the trigger
 * collider and waits 2 seconds, then acts only if the player was still inside. It plays the door
 * tweens and briefly views through the door's child camera. In the scene named Level1Ship, the
 * first finished child tween starts a countdown of doorCloseDelay seconds. After that the tweens
 * play in reverse, and 3 seconds later the trigger is enabled again.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DoorOpenPanelScript : MonoBehaviour {

	public GameObject Door, PushBtn;
	/// <summary>
	/// Set by OnTriggerStay and cleared by OnTriggerExit; DoorOPen reads it after its 2 second
	/// wait.
	/// </summary>
	private bool isInside;
	public float doorCloseDelay = 15;

	public Text DoorCountDownText , GetBombText ,GetToDoorText;
	private float countdown;
	/// <summary>
	/// True from the first CloseDoorAfterTime call until 3 seconds after the reverse tweens start.
	/// Further calls in that time do nothing.
	/// </summary>
	private bool isClosing;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider ColObj)
	{
		if(ColObj.tag == "Player")
		{
			PushBtn.SetActive(true);
		}
	}
	void OnTriggerStay(Collider ColObj)
	{
		if(ColObj.tag == "Player")
		{
			isInside = true;
			PushBtn.SetActive(true);
		}
	}
	void OnTriggerExit(Collider ColObj)
	{
		if(ColObj.tag == "Player")
		{
			isInside = false;
			PushBtn.SetActive(false);
		}
	}

	public void PushBtnOpenDoor()
	{
		PushBtn.SetActive(false);
		// Turning off the trigger collider keeps the door from being opened again until CloseDoor
		// turns it back on.
		GetComponent<BoxCollider>().enabled = false;
		StartCoroutine(DoorOPen());
	}

	IEnumerator DoorOPen()
	{
		yield return new WaitForSeconds(2f);
		if(isInside)
		{
			if(Application.loadedLevelName == "Level1Ship")
			{
				TweenPosition[] move = Door.GetComponentsInChildren<TweenPosition>();
				foreach(TweenPosition m in move)
				{
					// Each child tween calls CloseDoorAfterTime when it finishes, and the first call
					// starts the close; CloseDoor removes each tween's listener again with RemoveAt(0).
					m.onFinished.Add (new EventDelegate(this,"CloseDoorAfterTime"));
					m.PlayForward();

				}
			}
			else
			{
				Door.GetComponent<TweenPosition>().PlayForward();
				StartCoroutine(ShowGetBombText());
			}

			// The main camera's far plane is saved and cut to 1 while the door camera is shown.
			// ChangeBackCam restores the saved value and hides the door camera after 3 seconds.
			float farplane = Camera.main.farClipPlane;
			Camera.main.farClipPlane = 1;
			
			Door.transform.FindChild("Camera").gameObject.SetActive(true);
			
			StartCoroutine(ChangeBackCam(farplane));
		}
	}
	IEnumerator ShowGetBombText()
	{
		yield return new WaitForSeconds(2f);
		GetBombText.gameObject.SetActive(true);
	}
	IEnumerator ChangeBackCam(float origFar)
	{
		yield return new WaitForSeconds(3f);
		Camera.main.farClipPlane = origFar;
		Door.transform.FindChild("Camera").gameObject.SetActive(false);
	}	
	void CloseDoorAfterTime()
	{
		if(isClosing)
			return;
		isClosing = true;
		GetToDoorText.gameObject.SetActive(true);
		StartCoroutine(CloseDoor());
	}
	IEnumerator CloseDoor()
	{
		// The countdown restarts at the full delay. With 15 the text reads 00:14, 00:13, and so
		// on, each second.
		countdown = doorCloseDelay;
		DoorCountDownText.gameObject.SetActive(true);
		StartCoroutine(StartCountDown());
		yield return new WaitForSeconds(doorCloseDelay);
		TweenPosition[] move = Door.GetComponentsInChildren<TweenPosition>();
		foreach(TweenPosition m in move)
		{
			m.onFinished.RemoveAt(0);
			m.PlayReverse();
		}
		yield return new WaitForSeconds(3f);
		isClosing = false;
		// Enabling the trigger again lets the player return and press the button once more.
		GetComponent<BoxCollider>().enabled = true;
	}
	IEnumerator StartCountDown()
	{
		yield return new WaitForSeconds(1f);
		// Waits 1 second and subtracts 1, so the shown number reaches 0 as the door closes and is
		// hidden a second later.
		if(countdown > 0)
		{
			countdown = countdown-1f;
			DoorCountDownText.text = "00:"+Mathf.RoundToInt(countdown).ToString();

			StartCoroutine(StartCountDown());
		}
		else{
			DoorCountDownText.gameObject.SetActive(false);
		}
	}
}
