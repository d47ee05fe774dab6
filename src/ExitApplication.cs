/*
 * Quits the built application when funExitApplication is called. The Unity editor ignores
 * Application.Quit.
 */
using UnityEngine;

public class ExitApplication : MonoBehaviour
{
    public void funExitApplication()
    {
        Application.Quit();
    }
}
