/*
 * Drives a crane from keys or UI-set flags, stepping once per physics update in FixedUpdate.
 * Turning rotates LongArm about its own up axis. Moving translates CraneParent and both side
 * colliders together along their local z, between 70 and 130 local z. The claw goes up and down
 * between two local y limits. Reaching a limit clears the flag and hides that direction's button,
 * and pressing the opposite direction shows it again.
 */
using UnityEngine;

public class CraneMovement : MonoBehaviour {
	public GameObject CraneParent;
	public GameObject LongArm;
	public GameObject Clawobject;
	public GameObject RightCollider,LeftCollider;
	public GameObject moveRightButtn,moveLeftButtn,turnRightBtn,turnLeftBtn,ClawupBtn,clawDownbtn;
	/// <summary>
	/// Set by the Move/Turn/Claw methods and cleared by their Stop methods or by a limit in
	/// FixedUpdate. While set, the motion repeats every physics step.
	/// </summary>
	[HideInInspector] public bool moveRight,moveLeft,turnRight,turnLeft,clawup,clawdown;

	/// <summary>
	/// Rotation in each direction only happens while its flag is true. Pressing the opposite turn
	/// sets it back to true, but nothing in this class sets it false.
	/// </summary>
	public bool canMoveRight=true;
	public bool canMoveLeft=true;

	void Start () 
	{
		
	}
	void FixedUpdate () 
	{
		// A or turnLeft turns the arm by -0.5 degrees per physics step. D or turnRight turns it by
		// +0.5. Neither turn direction has an angle limit here.
		if(Input.GetKey(KeyCode.A)||turnLeft)
		{
			canMoveRight=true;
			turnRightBtn.SetActive(true);
			if(canMoveLeft)
				LongArm.transform.Rotate(LongArm.transform.up,-0.5f, Space.Self);
		}
		if(Input.GetKey(KeyCode.D)||turnRight)
		{
			canMoveLeft=true;
			turnLeftBtn.SetActive(true);
			if(canMoveRight)
				LongArm.transform.Rotate(LongArm.transform.up,0.5f, Space.Self);

		}
		if(Input.GetKey(KeyCode.I)||moveRight)
		{
			moveLeftButtn.SetActive(true);

			// The limit is checked before the step, so the last step starts just under 130.
			// RightCollider and LeftCollider move by the same 0.3, which keeps them aligned with
			// the crane.
			if(CraneParent.transform.localPosition.z<130)
			{
				CraneParent.transform.Translate(new Vector3(0,0,0.3f),Space.Self);


				RightCollider.transform.Translate(new Vector3(0,0,0.3f),Space.Self);
				LeftCollider.transform.Translate(new Vector3(0,0,0.3f),Space.Self);
			}
			else
			{
				moveRight=false;
				moveRightButtn.SetActive(false);
			}
		}
		if(Input.GetKey(KeyCode.Y)||moveLeft)
		{
			
			
			moveRightButtn.SetActive(true);

			if(CraneParent.transform.localPosition.z>70)
			{
				CraneParent.transform.Translate(new Vector3(0,0,-0.3f),Space.Self);
				
				
				RightCollider.transform.Translate(new Vector3(0,0,-0.3f),Space.Self);
				LeftCollider.transform.Translate(new Vector3(0,0,-0.3f),Space.Self);
			}
			else
			{
				moveLeft=false;
				moveLeftButtn.SetActive(false);
			}
		}
		if(Input.GetKey(KeyCode.W)||clawup)
		{
			
			clawDownbtn.SetActive(true);
			// The claw moves 0.15 along its own z axis, but the limit is read from its local y. It
			// keeps stepping until that y passes 0.01227645.
			if(Clawobject.transform.localPosition.y<0.01227645f)
			{
				Clawobject.transform.Translate(new Vector3(0,0,0.15f), Space.Self);
			}
			else
			{
				ClawupBtn.SetActive(false);
				clawup=false;
			}
			
		}
		if(Input.GetKey(KeyCode.S)||clawdown)
		{
			ClawupBtn.SetActive(true);
			
			// The lower bound, mirroring the upper one: stepping stops once local y is no longer
			// above -0.03004426.
			if(Clawobject.transform.localPosition.y>-0.03004426f)
			{
				Clawobject.transform.Translate(new Vector3(0,0,-0.15f), Space.Self);

			}
			else
			{
				clawDownbtn.SetActive(false);
				clawdown=false;
			}
		}
	}
	/// <summary>
	/// Each of these methods sets one flag that FixedUpdate polls. The matching Stop method below
	/// clears it again.
	/// </summary>
	public void MoveRight()
	{
		moveRight=true;
	}
	public void MoveLeft()
	{
		moveLeft=true;
	}
	public void TurnRight()
	{
		turnRight=true;
	}
	public void TurnLeft()
	{
		turnLeft=true;
	}
	public void Clawup()
	{
		clawup=true;
	}
	public void Clawdown()
	{
		clawdown=true;
	}


	public void StopMoveRight()
	{
		moveRight=false;
	}
	public void StopMoveLeft()
	{
		moveLeft=false;
	}
	public void StopTurnRight()
	{
		turnRight=false;
	}
	public void StopTurnLeft()
	{
		turnLeft=false;
	}
	public void StopClawup()
	{
		clawup=false;
	}
	public void StopClawDown()
	{
		clawdown=false;
	}
}
