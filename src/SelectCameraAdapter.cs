/*
 * Keeps the camera-mode toggles in line with GameController.instance.selectedCamera. Awake creates
 * gc when no GameController exists, then turns on the saved toggle. Each SelectC method applies
 * its mode to the main camera's ChaseCamera when one is found, then stores and saves 1, 2 or 3.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class SelectCameraAdapter : MonoBehaviour {
    private ChaseCamera cameraScript;
    [SerializeField]
    private Toggle[] Cs;
    [SerializeField]
    private GameObject gc;

    void Awake() {
        if (GameController.instance == null) {
            Instantiate(gc);
        }
        // selectedCamera is 1-based, so a saved 2 turns on Cs[1].
        Cs[GameController.instance.selectedCamera - 1].isOn = true;
    }

    public void SelectC1() {
        getCamera();
        if (cameraScript != null) {
            cameraScript.setCameraType1();
        }
        GameController.instance.selectedCamera = 1;
        GameController.instance.Save();
    }
    public void SelectC2() {
        getCamera();
        if (cameraScript != null) {
            cameraScript.setCameraType2();
        }
        GameController.instance.selectedCamera = 2;
        GameController.instance.Save();
    }
    public void SelectC3() {
        getCamera();
        if (cameraScript != null) {
            cameraScript.setCameraType3();
        }
        GameController.instance.selectedCamera = 3;
        GameController.instance.Save();

    }

    /// <summary>
    /// Caches the ChaseCamera on first success. If lookup throws, for example when no object is
    /// tagged MainCamera, the exception is swallowed and cameraScript stays null, so only the saved
    /// choice changes.
    /// </summary>
    private void getCamera() {
        try {
            if (cameraScript == null) {
                cameraScript = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<ChaseCamera>();
            }
        } catch (Exception e) {

        }
    }
}
