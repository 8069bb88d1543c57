/*
 * Runs a one-off tutorial zoom: after two seconds the main camera moves toward kljuc, the scroll
 * and arrow animations play, the camera returns to the origin, and tutorial steps 0 to 2 are
 * marked done.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ZoomTutorial : MonoBehaviour {

    Camera camera;
    public Transform kljuc;
    public GameObject pointerZoom;

    public GameObject mouseObject;
    public GameObject strelica;

    public float speed;

    void Start() {
        camera = Camera.main;
        StartCoroutine(ZoomInToKey());
    }

    void Update() {

    }

    IEnumerator ZoomInToKey () {
        yield return new WaitForSeconds(2f);
        // The camera moves 0.135 units per physics step, or 6.75 units per second at 50 steps per
        // second. The loop ends only once z reaches 4, so kljuc must sit at z 4 or more.
        while (camera.transform.position.z < 4f) {
            Debug.Log($"ZoomIn z={camera.transform.position.z}");
            camera.transform.position = Vector3.MoveTowards(camera.transform.position, kljuc.transform.position, 0.135f);
            yield return new WaitForFixedUpdate();
        }
        yield return new WaitForSeconds(0.6f);
        
        mouseObject.GetComponent<Animator>().Play("ScrollBackwards");
        strelica.GetComponent<Animator>().Play("StrelicaDown");

        // MoveTowards lands exactly on its target, so this equality test does end the loop.
        while (camera.transform.position != Vector3.zero) {
            Debug.Log($"ZoomOut z={camera.transform.position.z}");
            camera.transform.position = Vector3.MoveTowards(camera.transform.position, Vector3.zero, 0.135f);
            yield return new WaitForFixedUpdate();
        }

        yield return new WaitForSeconds(1f);
        HintWithAssets.instance.SetStepDone(0);
        HintWithAssets.instance.SetStepDone(1);
        HintWithAssets.instance.SetStepDone(2);
        pointerZoom.SetActive(false);
    }
}
