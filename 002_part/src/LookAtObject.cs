using UnityEngine;


public class LookAtObject : MonoBehaviour {

    public GameObject lookAtObject;
    public GameObject positionObject;
    public Camera camera;

    // Use this for initialization
    void Start () {
        camera = (Camera) gameObject.GetComponent("Camera");


    }

    // Update is called once per frame
    void Update()
    {
        gameObject.transform.position = positionObject.transform.position;
        Vector3 lookHostageAtPos;
        lookHostageAtPos = lookAtObject.transform.position;


        // Skip the turn when this object sits exactly on the target; a zero direction gives LookAt
        // nothing to face.
        if (transform.position - lookHostageAtPos != Vector3.zero)
        {
            transform.LookAt(lookHostageAtPos);
        }
    }


}
