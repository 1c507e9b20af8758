/*
 * Tracks the current tutorial step: it starts at the first step the saves don't mark reached, and
 * saves each step as it is activated.
 */
using UnityEngine;

public class TutorialController : MonoBehaviour
{
    private int actualIndex;

    private void Awake()
    {
        StationInjector.the.SetObject(this);

        // The tutorial goes on at the first step not reached.
        while (actualIndex < PlayerPrefsController.tutorialSteps.Length && PlayerPrefsController.tutorialSteps[actualIndex])
        {
            actualIndex++;
        }
    }

    public int GetActualIndex()
    {
        return actualIndex;
    }

    public void ActivateStep(int step)
    {
        actualIndex = step;
        // Step must be below tutorialSteps.Length, which is 30 after a load.
        PlayerPrefsController.tutorialSteps[step] = true;
        PlayerPrefsController.SaveTutorialSteps();
    }
}
