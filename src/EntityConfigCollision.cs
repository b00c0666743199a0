/*
 * Applies a CollisionConfig when the object is hit. AddToObject attaches this component at runtime
 * and copies the config into the flat fields through Setup. CollidedWithSource then reads those
 * fields. It first applies rewards with floating text. It then sends ReverseOnSpot, Kill and
 * Destroy to the source and Kill and Destroy to itself, each only when its flag is set. A
 * component placed in the editor keeps its inspector values, because only AddToObject calls Setup.
 */
using UnityEngine;

class EntityConfigCollision : MonoBehaviour
{
	public bool bKillSource = false;
	public bool bDestroySource = false;
	public bool bKill = false;
	public bool bDestroy = false;
	public bool bDeflectSource = false;
    public int iScore = 0;
    public int iTimeMod = 0;
    public int iObjective = 0;
    public int iGoal = 0;
	
    public CollisionConfig config = new CollisionConfig();

    public static void AddToObject( CollisionConfig config, GameObject targetObj )
    {
        if( targetObj == null )
        {
            return;
        }

        if( config == null )
        {
            return;
        }

        EntityConfigCollision entityConfigCollision = 
            (EntityConfigCollision)targetObj.AddComponent( typeof( EntityConfigCollision ) );
        // AddComponent has already run Awake, so the config is assigned afterwards and Setup must
        // be called explicitly.
        entityConfigCollision.config = config;
        entityConfigCollision.Setup();
    }

	void Awake()
    {
		this.enabled = false;
	}

    public void CollidedWithSource( GameObject sourceObj )
    {
        // This check only guards the method. The effects come from the fields that Setup copied.
        if( this.config == null )
        {
            return;
        }

        if( this.iScore != 0 )
        {
            ScoreManager.ShowPowerUpText( this.iScore.ToString(), this.transform.position );
            ScoreManager.AddScore( this.iScore );
        }

        if( this.iTimeMod != 0 )
        {
            // Time changes are shown with a " sec" suffix. Goal changes below get no text.
            ScoreManager.ShowPowerUpText( this.iTimeMod.ToString() + " sec", this.transform.position );
            TimeManager.Add( this.iTimeMod );
        }

        if( this.iObjective != 0 )
        {
            ScoreManager.ShowPowerUpText( this.iObjective.ToString(), this.transform.position );
            ObjectiveManager.Add( this.iObjective );
        }

        if( this.iGoal != 0 )
        {
            GoalManager.Add( this.iGoal );
        }

		// Messages to the source go first, in the order deflect, kill, destroy, and are followed
		// by the messages to this object.
		if( this.bDeflectSource == true && sourceObj != null )
		{
			sourceObj.SendMessage( "ReverseOnSpot", null, SendMessageOptions.DontRequireReceiver );
		}

		if( this.bKillSource == true && sourceObj != null )
		{
			sourceObj.SendMessage( "Kill", null, SendMessageOptions.DontRequireReceiver );
		}

		if( this.bDestroySource == true && sourceObj != null )
		{
			sourceObj.SendMessage( "Destroy", null, SendMessageOptions.DontRequireReceiver );
		}

		if( this.bKill == true && this.gameObject != null )
		{
			this.gameObject.SendMessage( "Kill", null, SendMessageOptions.DontRequireReceiver );
		}
		
		if( this.bDestroy == true && this.gameObject != null )
		{
			this.gameObject.SendMessage( "Destroy", null, SendMessageOptions.DontRequireReceiver );
		}
	}

    private void Setup()
    {
        if( this.config == null )
        {
            return;
        }

        this.bKillSource = this.config.KillSource;
        this.bDestroySource = this.config.DestroySource;
        this.bKill = this.config.Kill;
        this.bDestroy = this.config.Destroy;
        this.bDeflectSource = this.config.DeflectSource;
        this.iScore = this.config.Score;
        this.iTimeMod = this.config.TimeMod;
        this.iObjective = this.config.Objective;
        this.iGoal = this.config.Goal;
    }
}
