using UnityEngine;

public class ObjDangerIsTri : MonoBehaviour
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
   /// Trigger variant of ObjDanger: a Player entering this trigger is a miss.
   /// </summary>
   private void OnTriggerEnter2D(Collider2D other) {
        if(other.gameObject.tag == NameTag.Player)
        {
            GameInfo.SetStateMiss();
        }
    }

}
