/*
 * Keeps one checkpoint object active at a time from checkPointArray, starting at
 * CurrentCheckPoint, and slides a progress-saved banner in and back out with its TweenPosition.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheckPointManager : MonoBehaviour
{
    public int CurrentCheckPoint;
    public int totalChecKPoints;

    public GameObject[] checkPointArray;


    public Text FindPanelText;
    public GameObject EndActionCam;
    public MainMenuSave SaveLoadObj;

    public GameObject ProgressSaved;

    private EventDelegate moveBack;
    // Use this for initialization
    void Start()
    {
        // The delegate is kept in a field so that MoveBack can remove the same instance it added.
        moveBack = new EventDelegate(this, "MoveBack");
        totalChecKPoints = checkPointArray.Length;
        checkPointArray[CurrentCheckPoint].SetActive(true);
    }

    public void UpdateCheckPoint()
    {
        // The counter advances only if a next index exists: with 6 checkpoints, index 5 stays
        // active. Reaching index 3 in either ship level shows the find panel text.
        if (CurrentCheckPoint + 1 <= (totalChecKPoints - 1))
        {
            checkPointArray[CurrentCheckPoint].SetActive(false);
            CurrentCheckPoint += 1;
            checkPointArray[CurrentCheckPoint].SetActive(true);

            if (Application.loadedLevelName == "Level1Ship")
            {
                if (CurrentCheckPoint == 3)
                {//CHECK IF CurrentCheckPoint is checkpoint3
                    FindPanelText.gameObject.SetActive(true);
                }
            }
            else if (Application.loadedLevelName == "Level2Ship")
            {
                if (CurrentCheckPoint == 3)
                { //CHECK IF CurrentCheckPoint is checkpoint3
                    FindPanelText.gameObject.SetActive(true);
                }
            }
        }
        
    }

    void ActivateHint()
    {
    }

    public void ProgressSavedMethod()
    {
        ProgressSaved.GetComponent<TweenPosition>().delay = 0.3f;
        // When the forward slide ends, MoveBack removes itself and plays the tween in reverse
        // after 2 s, so the banner stays visible for about two seconds.
        ProgressSaved.GetComponent<TweenPosition>().onFinished.Add(moveBack);
        ProgressSaved.GetComponent<TweenPosition>().PlayForward();
    }

    void MoveBack()
    {
        ProgressSaved.GetComponent<TweenPosition>().delay = 2f;
        ProgressSaved.GetComponent<TweenPosition>().RemoveOnFinished(moveBack);
        ProgressSaved.GetComponent<TweenPosition>().PlayReverse();

    }

    void Update()
    {

    }
}
