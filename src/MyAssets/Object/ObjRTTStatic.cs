using UnityEngine;

public class ObjRTTStatic : MonoBehaviour
{
    private Quaternion initRtt;

    // Start is called before the first frame update
    void Start()
    {
        initRtt = gameObject.transform.rotation;        
    }

    // Update is called once per frame
    void Update()
    {
        // Reapplies the Start rotation every frame, so a rotating parent never turns this object.
        gameObject.transform.rotation = initRtt;
    }
}
