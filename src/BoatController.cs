/*
 * Controls a jet ski rigidbody. FixedUpdate turns an on-screen steering wheel and speed slider
 * into throttle and turn flags and applies a damped buoyancy force at an offset point. Update
 * reads the W, A, S, D, Q and E keys or those flags to push the body forward or back, yaw it, and
 * tilt the separate mesh for stunts. A coroutine started in Start raises and lowers waterLevel,
 * which the buoyancy step reads, so the boat bobs. Hitting an object named Mountain10 reports a
 * level failure to the GameManager object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BoatController : MonoBehaviour {

	private bool ended = false;
	/// <summary>
	/// waterLevel is the surface height used by the buoyancy step and is moved by floatTween.
	/// floatHeight is the depth over which lift grows from zero to full.
	/// </summary>
	public float waterLevel = 0.0f,floatHeight;		
	public Vector3 buoyancyCentreOffset;			
	public bool cruise;		
	public float bounceDamp, rotationFactor;

    public float jetSkiSpeed,jetSkiReverseSpeed, stuntPower;
	public GameObject jetskiMesh;
    public ParticleEmitter waterHitSplash,speedSplash, waterTrail;

    public UIController uihandler;
    public AudioClip[] JetSkiSounds;
    public SteeringWheel Steering;
    public Slider SpeedSlider;

    public bool crash = false;

    public Transform _transformCache, _meshTransformCache;
    public GameObject uiController, gameManager;

    public bool allowstunt = false;


    /// <summary>
    /// FixedUpdate rewrites moveFwd, turnRight and turnLeft on every physics step from the wheel
    /// and the slider, so values set by the public Move and Turn methods last only until the next
    /// step. moveBack is changed only by MoveBack and StopMoveBack.
    /// </summary>
    private bool moveFwd = false, moveBack = false, turnRight=false,turnLeft=false;

    private void Awake(){
		_transformCache = transform;
		_meshTransformCache = jetskiMesh.transform;
		uihandler = FindObjectOfType(typeof(UIController)) as UIController;
	}
	
	void Start () {
		ended = false;
		cruise = true;
		StartCoroutine("floatTween");

        gameManager = GameObject.Find("GameManager");
        uiController = GameObject.Find("UIController");
	}
	
	void FixedUpdate(){

        if (Steering.GetClampedValue() > 0.5) {
            turnRight = true;
        }
        else {
            turnRight = false;
        }

        //SPEED
        if (SpeedSlider.value > 0.2f) { 
            moveFwd = true;
        }
        else { 
            moveFwd = false;
        }

        //STEERING
        if (Steering.GetClampedValue() < -0.5) {
            turnLeft = true;
        }
        else {
            turnLeft = false;
        }


        Vector3 actionPoint = _transformCache.position + _transformCache.TransformDirection(buoyancyCentreOffset);
		// With floatHeight 2 and waterLevel 0, an action point at y 1 gives 0.5 and y 2 gives 0,
		// which means no lift. A point at y -1 gives 1.5, so lift grows the deeper the point
		// sinks.
		float forceFactor = 1f - (actionPoint.y - waterLevel)/floatHeight;
		
		if (forceFactor > 0f ) {
			// Upward velocity times bounceDamp is subtracted, which reduces lift while rising and
			// damps bouncing. With gravity -9.81, a factor of 0.5 and no vertical speed, the
			// uplift is 4.905 upward.
			Vector3 uplift = -Physics.gravity * (forceFactor - rigidbody.velocity.y * bounceDamp);
			rigidbody.AddForceAtPosition(uplift, actionPoint);
		}
	}

	void Update () {     
        if (Input.GetKey(KeyCode.W))
        {
            audio.pitch = 1.2f;
        }
        else
        {
            audio.pitch = 1.0f;
        }


        if (crash == false)
        { //If not crashed,

		    //if jetski is jumping, q and e tilt it for stunts
		    if (_transformCache.position.y > 3.0f) {
			    // Stunts need the body above a height of 3 and a speed over 1. Q pitches the mesh
			    // at stuntPower degrees per second and E pitches it the other way at stuntPower
			    // minus 50, so a value of 200 gives 200 and 150.
			    if (rigidbody.velocity.magnitude > 1f) {
				    if (Input.GetKey("q")) {
					    if (Application.loadedLevel == 9){
                            _meshTransformCache.Rotate(-stuntPower * Time.deltaTime, 0, 0);
                        }
                        else
                            _meshTransformCache.Rotate(-stuntPower * Time.deltaTime, 0, 0);
				    }
				
				    if (Input.GetKey("e")) {
					    _meshTransformCache.Rotate((stuntPower-50f)* Time.deltaTime, 0, 0);
				    }
			    }
		    }
		
		    // Keeps the mesh's pitch but eases its yaw and roll back toward zero.
		    _meshTransformCache.localRotation = Quaternion.Lerp(_meshTransformCache.localRotation,Quaternion.Euler(_meshTransformCache.localEulerAngles.x,0,0),Time.deltaTime);
		
		    //if uptkeypressed, applies force forward
		    if (Input.GetKey("w") || moveFwd)
            {				
			    Quaternion quaternionTo = Quaternion.Euler(-5,0,0);
			    _meshTransformCache.localRotation = Quaternion.Lerp(_meshTransformCache.localRotation, quaternionTo, Time.fixedDeltaTime);
			    // Forward thrust is scaled by deltaTime and reverse thrust is not. A small
			    // constant push along the negative up axis is also added.
			    rigidbody.AddForce(_transformCache.forward* jetSkiSpeed*Time.deltaTime);			
			    rigidbody.AddForce(_transformCache.up * -1);
		    }
		
		    //if s done, reverses
		    if (Input.GetKey("s") || moveBack) {	
			    Quaternion quaternionTo = Quaternion.Euler(0,0,0);
			    _meshTransformCache.localRotation = Quaternion.Lerp(_meshTransformCache.localRotation, quaternionTo, Time.fixedDeltaTime);
			    rigidbody.AddForce(_transformCache.forward * -jetSkiReverseSpeed);						
			    // When drag is exactly 15, reverse gets an extra push ten times the normal one.
			    if (rigidbody.drag == 15f) {
				    rigidbody.AddForce(_transformCache.forward* -jetSkiReverseSpeed*10f);
			    }
		    }
		
		    // Key D and a wheel turned right both give positive yaw (a right turn), and only while the
		    // boat moves faster than 1.5.
		    if (Input.GetKey("d") ||turnRight) {
			    if (this.rigidbody.velocity.magnitude > 1.5f) {				
				    if (Input.GetKey(KeyCode.D) || turnRight) {
					    _transformCache.Rotate(0, rotationFactor * Time.deltaTime,0);
				    }
				    else if (Input.GetKeyUp(KeyCode.D) || !turnRight) {
					    _transformCache.Rotate(0, -rotationFactor * Time.deltaTime,0);
				    }
			    }
		    }
		
		    // The A key or a wheel turned left yaws the boat negatively, to the left, again only
		    // above speed 1.5.
		    if (Input.GetKey("a") || turnLeft) {
			    if (this.rigidbody.velocity.magnitude > 1.5f) {
				    if (Input.GetKey(KeyCode.A) || turnLeft) {
					    _transformCache.Rotate(0, -rotationFactor * Time.deltaTime,0);
				    }
				
				    else if (Input.GetKeyUp(KeyCode.A) || !turnLeft) {
					    _transformCache.Rotate(0, rotationFactor * Time.deltaTime,0);
				    }
			    }
		    }
		

		
		    // Runs after input on every frame, so stunt and throttle tilts ease back to level once
		    // input stops. With a deltaTime of 0.0167, about 1.7% of the remaining angle is
		    // removed each frame.
		    _meshTransformCache.localRotation = Quaternion.Lerp(_meshTransformCache.localRotation,Quaternion.Euler(0,0,0),Time.deltaTime);
        }


    }

    void OnCollisionEnter(Collision col){

        // gameManager is looked up in Start.
        if (col.gameObject.name == "Mountain10") {
            gameManager.GetComponent<ShipGameManager>().ShowLevelFail();
        }
	}		

	void OnTriggerEnter(Collider col){

    }



    public IEnumerator floatTween(){
		// Lerp with t of 1 returns its second argument, so waterLevel rises by 0.5 at once and
		// falls back after 1.4 s. The coroutine then starts itself again, which gives a 2.8 s
		// cycle.
		waterLevel = Mathf.Lerp(waterLevel,waterLevel+0.5f,1);

		yield return new WaitForSeconds(1.4f);
		
		waterLevel = Mathf.Lerp(waterLevel,waterLevel-0.5f,1);
		
		yield return new WaitForSeconds(1.4f);
		
		StartCoroutine("floatTween");
	}

    public void MoveForward() { moveFwd = true; }
    public void MoveBack() { moveBack = true; }
    public void TurnRight() { turnRight = true; }
    public void TurnLeft() { turnLeft = true; }

    public void StopMoveFwd() { moveFwd = false; }
    public void StopMoveBack() { moveBack = false; }
    public void StopTurnRight() { turnRight = false; }
    public void StopTurnLeft() { turnLeft = false; }
 
}
