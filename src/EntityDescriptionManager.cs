/*
 * Shows queued descriptions of scene objects one at a time. Add queues a target, title and text.
 * Update takes the next entry when the game is not paused and no description is busy. Show pauses
 * the game and blocks the pause menu, tweens the camera to a viewpoint placed on the target, and
 * then instantiates a board with the title and text. Done reverses this: it removes the board and
 * tweens the camera back to the saved pose. When that tween completes, the game resumes and busy
 * is cleared so the next entry can show.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// One queued description request.
/// </summary>
public class EntityDescriberHolder
{
    public GameObject targetObject;
    public string title = string.Empty;
    public string desc = string.Empty;

    public EntityDescriberHolder( GameObject thisObj, string thisTitle, string thisDesc )
    {
        targetObject = thisObj;
        title = thisTitle;
        desc = thisDesc;
    }
}

public class EntityDescriptionManager : MonoBehaviour 
{
    public static EntityDescriptionManager singleton = null;
    
    public GameObject targetEntity = null;
    public GameObject entityCenterObj = null;
    public GameObject entityCamObj = null;
    public GameObject entityDescriberBoardPrefab = null;
    
    /// <summary>
    /// Set when the camera starts moving to a target and cleared only in CameraMovedHome, so Update
    /// shows no further entry until a description has been fully dismissed through Done.
    /// </summary>
    public bool busy = false;
    
    GameObject cameraPlaceholder = null;
    GameObject entityDescriberObj = null;
    
    string titleString = string.Empty;
    string descString = string.Empty;

    int holderIndex = 0;
    /// <summary>
    /// Entries before holderIndex have been shown. The list is never trimmed, and the index only
    /// moves forward.
    /// </summary>
    ArrayList describerHolders = new ArrayList();
    
    /// <summary>
    /// Does nothing when no instance has woken yet.
    /// </summary>
    public static void Add( GameObject targetObj, string thisTitleString, string thisDescString )
    {
        if ( singleton == null ) return;
        singleton.describerHolders.Add( new EntityDescriberHolder(targetObj, thisTitleString, thisDescString) );
    }

	void Awake ()
    {
	    singleton = this;
	}
	
	void Start () 
    {
	
	}
    
	void Update () 
    {
        if ( PauseMonitor.IsPaused() ) return;
        if ( busy ) return;
        if ( holderIndex >= describerHolders.Count ) return;
        EntityDescriberHolder holder = (EntityDescriberHolder)(describerHolders[holderIndex]);
        // The index moves forward before the null check, so a null entry is skipped for good.
        holderIndex++;
        if ( holder == null ) return;
        targetEntity = holder.targetObject;
        Show( holder.title, holder.desc );
	}
    
    public void Show( string thisTitleString, string thisDescString )
    {
        if ( busy ) return;
        PauseMonitor.AllowPauseMenu(false);
        PauseMonitor.PauseGame();
        titleString = thisTitleString;
        descString = thisDescString;    
        MoveCameraToObj();
    }
    
    public void Done()
    {
        MoveCameraHome();
    }
    
    public void ShowDescriberBoard()
    {
        if ( entityDescriberBoardPrefab == null ) return;
        
        entityDescriberObj = (GameObject)(Instantiate( entityDescriberBoardPrefab ));
        entityDescriberObj.SendMessage("SetTitle", titleString, SendMessageOptions.DontRequireReceiver);
        entityDescriberObj.SendMessage("SetDescription", descString, SendMessageOptions.DontRequireReceiver);
    }
    
    public void HideDescriberBoard()
    {
        if ( entityDescriberObj != null )
        {
            Destroy(entityDescriberObj);
        }
        entityDescriberObj = null;
    }
    
    public void MoveCameraToObj()
    {
        busy = true;
        // With no target the camera stays put and the board appears at once. cameraPlaceholder
        // stays null, so MoveCameraHome also skips the tween.
        if ( targetEntity == null )
        {
            CameraMovedToObj();
            return;
        }
        
        // Saves the camera's pose so MoveCameraHome can tween back to it.
        cameraPlaceholder = new GameObject();
        cameraPlaceholder.transform.position = Camera.mainCamera.transform.position;
        cameraPlaceholder.transform.rotation = Camera.mainCamera.transform.rotation;
        
        // entityCenterObj is placed on the target before the tween reads entityCamObj's transform
        // as the camera's goal.
        entityCenterObj.transform.position = targetEntity.transform.position;
        entityCenterObj.transform.rotation = targetEntity.transform.rotation;
        
        Hashtable args = new Hashtable();
        args.Add("position",entityCamObj.transform);
        args.Add("time",1f);
        // The game was paused just before in Show, so the tween has to ignore time scale or it
        // would not advance.
        args.Add("ignoretimescale",true);
        // The completion callback is found by this method name on this object, so renaming
        // CameraMovedToObj breaks the sequence.
        args.Add("oncomplete","CameraMovedToObj");
        args.Add("oncompletetarget", gameObject);
        args.Add("easetype", iTween.EaseType.easeInOutCubic);
        iTween.MoveTo(Camera.mainCamera.gameObject,args);   
        
        // The rotation runs for the same 1 s with the same easing but has no callback, so the
        // position tween alone drives the next step.
        args = new Hashtable();
        args.Add("rotation",entityCamObj.transform);
        args.Add("time",1f);
        args.Add("ignoretimescale",true);
        args.Add("easetype", iTween.EaseType.easeInOutCubic);
        iTween.RotateTo(Camera.mainCamera.gameObject,args);
    }
    
    public void CameraMovedToObj()
    {
        ShowDescriberBoard();
    }
    
    public void MoveCameraHome()
    {
        HideDescriberBoard();
        if ( cameraPlaceholder == null )
        {
            CameraMovedHome();
            return;
        }
        
        Hashtable args = new Hashtable();
        args.Add("position",cameraPlaceholder.transform);
        args.Add("time",1f);
        args.Add("ignoretimescale",true);
        args.Add("oncomplete","CameraMovedHome");
        args.Add("oncompletetarget", gameObject);
        args.Add("easetype", iTween.EaseType.easeInOutCubic);
        iTween.MoveTo(Camera.mainCamera.gameObject,args);   
        
        args = new Hashtable();
        args.Add("rotation",cameraPlaceholder.transform);
        args.Add("time",1f);
        args.Add("ignoretimescale",true);
        args.Add("easetype", iTween.EaseType.easeInOutCubic);
        iTween.RotateTo(Camera.mainCamera.gameObject,args);
    }
    
    /// <summary>
    /// Last step of the sequence. It lets Update take the next queued entry and gives back the
    /// pause menu and game time.
    /// </summary>
    public void CameraMovedHome()
    {
        if ( cameraPlaceholder != null )
            Destroy(cameraPlaceholder);
        cameraPlaceholder = null;
        busy = false;
        PauseMonitor.AllowPauseMenu(true);
        PauseMonitor.ResumeGame();
    }
}
