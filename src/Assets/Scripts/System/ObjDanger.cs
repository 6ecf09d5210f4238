using UnityEngine;

public class ObjDanger : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

   /// <summary>
   /// Solid-collision variant: a Player colliding with this object is a miss.
   /// </summary>
   private void OnCollisionEnter2D(Collision2D other) {
        if(other.gameObject.tag == NameTag.Player)
        {
            GameInfo.SetStateMiss();
        }
    }

}
