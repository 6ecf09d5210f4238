/*
 * Attaches this object to a parent at a local offset. With Target set to Char, Start finds the
 * Player-tagged object and parents to it at PosAdd. SetParent does the same for any given
 * transform.
 */
using UnityEngine;

public class ObjEquip : MonoBehaviour
{
    public enum eTgt{
        Char,
        None
    }
	public eTgt Target;
    public Vector2 PosAdd;
    GameObject goTarget;

    void Start()
    {
        if(this.Target == eTgt.Char)
        {
            if(GetPlayerGO() == true)
            {
                this.transform.parent = goTarget.transform;
                // The current world z is reused as the local z; only x and y come from PosAdd.
                this.transform.localPosition = new Vector3(PosAdd.x, PosAdd.y, this.transform.position.z);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void SetParent(Transform pTf, Vector2 _PosAdd)
    {
        this.transform.parent = pTf;
        this.transform.localPosition = new Vector3(_PosAdd.x, _PosAdd.y, this.transform.position.z);
    }
    
    /// <summary>
    /// The lookup is cached after the first success and returns false when no Player-tagged object
    /// exists.
    /// </summary>
    bool GetPlayerGO(){
         if(this.goTarget == null)
        {
            this.goTarget = GameObject.FindGameObjectWithTag(NameTag.Player);
        }
        return (this.goTarget != null);
    }
}
