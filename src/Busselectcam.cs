/*
 * Animation-event handlers that clear the Right or Left animator flag when its animation ends and
 * let LifterSelection accept presses again.
 */
using UnityEngine;

public class Busselectcam : MonoBehaviour {
    private LifterSelection LS;
    // Use this for initialization
    void Start ()
    {
        LS = GameObject.Find("LifterSelection").GetComponent<LifterSelection>();
    }

    // Update is called once per frame
    void Update ()
    {

    }

    public void OnRightComplete()
    {
        GetComponent<Animator>().SetBool("Right",false);
        LS.canPress = true;
    }

    public void OnLeftComplete()
    {
        GetComponent<Animator>().SetBool("Left", false);
        LS.canPress = true;
    }
}
