/*
 * Marks an effect or projectile with a kind, a name and a power, and resolves its trigger hits.
 * Key and AtkE_penet ignore all hits. Opposing player and enemy attacks with HitEfc set destroy
 * each other and play the hit sound. HitStep effects are destroyed by steps, and every other kind
 * is destroyed by walls.
 */
using UnityEngine;

public class ObjEfc : MonoBehaviour
{
    public enum eKind
    {
        AtkP = 0,
        AtkE,
        Danger,
        Key,
        AtkE_penet,
    };

	public eKind Kind;
	public bool  HitEfc;
    public bool HitStep;
    public bool FlagOneShot;
    public string Name;
    public float Power;
    public GameObject goHitSE;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public eKind GetKind()
    {
        return Kind;
    }
    public string GetName()
    {
        return Name;
    }
    public float GetPower()
    {
        return Power;
    }

    /// <summary>
    /// A null parent falls back to this effect's own parent, so the sound prefab is spawned beside
    /// the effect.
    /// </summary>
    public void SetHitSE(Transform parentTS)
    {
        if(goHitSE != null)
        {
            if(parentTS == null)
            {
                parentTS = this.transform.parent;
            }
            Instantiate(goHitSE, parentTS);
        }
    }

    private void OnTriggerEnter2D(Collider2D other) {
        if(Kind != eKind.Key && Kind != eKind.AtkE_penet)
        {
            if(HitEfc == true)
            {
                // Only objects tagged Efc or PLEX that carry an ObjEfc are considered.
                if(other.tag == NameTag.Efc || other.tag == NameTag.PLEX)
                {
                    ObjEfc oefc = other.gameObject.GetComponent<ObjEfc>();
                    if( oefc != null )
                    {
                        eKind efckind = oefc.GetKind();
                        // Only an AtkP meeting an AtkE cancels; two effects of the same kind pass
                        // through each other.
                        if( (efckind == eKind.AtkP && this.Kind == eKind.AtkE )
                        || (efckind == eKind.AtkE && this.Kind == eKind.AtkP ) )
                        {
                            // The hit sound comes from the other effect but is placed under this
                            // effect's parent.
                            oefc.SetHitSE(this.transform.parent);

                            Destroy(other.gameObject);
                            Destroy(this.gameObject);
                        }
                    }
                }
            }
            // Destroy only takes effect at the end of the frame, so the step and wall checks still
            // run after a cancel in the same call.
            if(HitStep == true)
            {
                if(other.tag == NameTag.step || other.tag == NameTag.stepMove)
                {
                    Destroy(this.gameObject);
                }
            }
            if(other.tag == NameTag.Wall)
            {
                Destroy(this.gameObject);
            }
        }
    }
}
