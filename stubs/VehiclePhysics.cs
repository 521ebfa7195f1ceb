// Stand-in for the vehicle physics package: a plain stand-in that holds the driver's inputs for the selected car
// and switches cameras; it drives nothing.
using UnityEngine;

public class CarMain : MonoBehaviour
{
    public float Forward, Reverse, tempSteer;
    public int isBrake;
    public GameObject[] Cars;
    public GameObject SelectedCar;
    public CarCameras MainCamera;

    public void SelectCar(GameObject car) { SelectedCar = car; }
}

/// <summary>The package's camera switcher: Next moves to the next of its cameras.</summary>
public class CarCameras : MonoBehaviour
{
    public GameObject[] cameras;
    public int current;

    public void Next()
    {
        cameras[current].SetActive(false);
        current = (current + 1) % cameras.Length;
        cameras[current].SetActive(true);
    }
}

public class CarVisuals : MonoBehaviour
{
    public Light[] brakeLights;
}
