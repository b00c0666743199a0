/*
 * Exposes the instance from the latest Awake as singleton, keeps a managers list, and offers a
 * Debug helper that prints a message. Start, PauseGame and ResumeGame have empty bodies.
 */
using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour 
{
    public static GameManager singleton = null;
    
    //manage all manager objects    
    public ArrayList managers = new ArrayList();
    
    void Awake()
    {
        singleton = this;
        if ( ApplicationManager.singleton == null ) return;
    }

	void Start () 
    {
	    
	}
	
    public void PauseGame()
    {
        
    }
    
    public void ResumeGame()
    {
        
    }
    
    public static void Debug( string msg )
    {
        print (msg);
    }
}
