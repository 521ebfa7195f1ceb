using UnityEngine;

/// <summary>
/// Maps on-screen pedal, steering and camera buttons onto the CarMain on this object and the bus's
/// CarVisuals.
/// </summary>
public class UIControllerEdy : MonoBehaviour {

    private GameManager GM;
    private CarMain CarControl;
    private CarVisuals CarVis;

    private int cameraCount;

    // Camera
    public GameObject DriveCam;
    public GameObject MainCamera;
	// Use this for initialization
	void Awake () {
        // Needs an object named exactly "GameManager" in the scene.
        GM = GameObject.Find("GameManager").GetComponent<GameManager>();
        CarControl = GetComponent<CarMain>();
	}


    void Start()
    {
        CarVis = GM.Bus.GetComponent<CarVisuals>();
        // The bus must have a child named "DriveCam"; this replaces any value set in the
        // inspector.
        DriveCam = GM.Bus.transform.FindChild("DriveCam").gameObject;
    }
	
	// Update is called once per frame
	void Update () {
	
	}
    #region Car/Driving Script
    public void Drive(){
        CarControl.Forward = 1;
        // brakeLights needs at least two entries; intensity 0 keeps them dark while accelerating.
        CarVis.brakeLights[0].color = Color.red;
        CarVis.brakeLights[1].color = Color.red;
        //Accelerate brakes
        CarVis.brakeLights[0].intensity = 0;
        CarVis.brakeLights[1].intensity = 0;
    }

    public void ReverseBrake()
    {
        CarControl.Reverse = -1;
        //Braking Lights should be enabled/changed to brighter
        CarVis.brakeLights[0].intensity = 8;
        CarVis.brakeLights[1].intensity = 8;
    }
    //Idle, should be free for use of the brakes when going fast and not the other (reverse) pedal
    public void Idle(){
        // Clears both pedals, so releasing either one stops all pedal input.
        CarControl.Forward = 0;
        CarControl.Reverse = 0;
        //Braking Lights dim, no brake/reverse is pressed
        CarVis.brakeLights[0].intensity = 0;
        CarVis.brakeLights[1].intensity = 0;
    }
    #endregion


    #region Camera Script
    //Interior Camera
    public void ChangeCam(){
        
       CarControl.MainCamera.Next();
    }
    //Change to Right Steering
    public void RightSteer(){
         CarControl.tempSteer = 1;
    }

    //Change to Left Steering
    public void LeftSteer()
    {
        CarControl.tempSteer = -1;
    }

    //stop the wheels temporarily
    public void IdleSteer(){

         CarControl.tempSteer = 0;
    }

    //IF brake is used
    public void isBrake(bool brake)
    {
        // CarMain takes the brake flag as an int: 1 pressed, 0 released.
        int temp = brake ? 1 : 0;
        CarControl.isBrake = temp;
    }

    public void changeCamera()
    {
        // cameraCount starts at 0, so the first call switches to the drive camera; 1 and 3 only
        // alternate the two states.
        if (cameraCount == 1)
        {
            print("Back CAM");
            cameraCount = 3;
            MainCamera.GetComponent<Camera>().far = 200f;
            DriveCam.SetActive(false);
        }
        else{
            print("Drive CAM");
            // Cuts the main camera's far plane to 1 unit while DriveCam is active; 200 restores it
            // when switching back.
            MainCamera.GetComponent<Camera>().far = 1f;
            DriveCam.SetActive(true);
            cameraCount = 1;
        }
    }
    #endregion
}
