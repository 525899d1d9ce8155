/*
 * Camera follows the "Player"-tagged object: it starts aimed at the player and pushed back, then
 * each frame eases toward a fixed offset while looking just above them.
 */
using UnityEngine;

public class LookAtPlayer : MonoBehaviour
{
    public Vector3 offsetPos;
    private GameObject player;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        Vector3 lookAtPos;
        lookAtPos = player.transform.position;
        // Replaces any value set in the Inspector.
        offsetPos = new Vector3(0f, 10.089986f, -14.49812f);
        lookAtPos.y +=  (1.5f);
        transform.LookAt(lookAtPos);

        // Starts 100 units back along the view, so Update's easing flies the camera in.
        gameObject.transform.position -= gameObject.transform.forward * 100.0f;
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 lookAtPos;
        lookAtPos = player.transform.position;
        lookAtPos.y += (1.8f);
        // Each frame covers 8.5% of the remaining distance.
        transform.position = Vector3.Lerp(transform.position, (player.transform.position + offsetPos), 0.085f);

        if (transform.position - lookAtPos != Vector3.zero)
        {
            transform.LookAt(lookAtPos);
        }

    }
}
