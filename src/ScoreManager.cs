/*
 * Keeps the level score and animates its display. Add updates the total at once, then counts the
 * displayed value up from the old total to the new one over two seconds while the attached audio
 * plays. Update runs only during that count, because Add enables the component and the end of the
 * count disables it. OnDestroy clears singleton, so the static helpers act as no-ops or return 0
 * once the scene is gone.
 */
using UnityEngine;

internal class ScoreManager : MonoBehaviour 
{
    public static ScoreManager singleton = null;
    
    public PowerUpText powerUpText;

    int currentScore = 0;
    int deltaScore = 0;
    int oldScore = 0;
    
    Delay scoreDelta = new Delay(Delay.DelayType.Unpauseable);

    public static void ShowPowerUpText( string label, Vector3 thisPosition )
    {
        if ( singleton == null ) return;
        if ( singleton.powerUpText == null ) return;
        PowerUpText.Create( singleton.powerUpText, label, thisPosition );
    }
    
    public static void AddScore( int thisInt )
    {
        if ( singleton == null ) return;
        singleton.Add(thisInt);
    }

    public static int GetScore()
    {
        if ( singleton == null ) return 0;
        return singleton.GetCurrent();
    }

    void Awake()
    {
        singleton = this;
        // The component stays disabled until the first Add, and the display starts at 0.
        enabled = false;
        SetDisplay(0);
    }
    
    void OnDestroy()
    {
        singleton = null;
    }

    void Update()
    {
        if ( !scoreDelta.IsActive() ) return;
        
        // Counts up from the old score over 2 seconds, for example old 100 plus 50 shows 125
        // halfway.
        int newScore = oldScore + System.Convert.ToInt32( scoreDelta.Delta() * deltaScore );
        SetDisplay( newScore );
        if ( scoreDelta.IsDone() )
        {
            // The exact total is written at the end so rounding in the animated step cannot leave
            // the display off by one.
            SetDisplay( currentScore );
            scoreDelta.Reset();
            audio.Stop();
            enabled = false;
        }
    }

    /// <summary>
    /// A new Add during an animation restarts it from the total already reached. Starting at 100,
    /// Add(50) and then Add(30) one second later jumps the display from about 125 to 150 and counts
    /// up to 180.
    /// </summary>
    public void Add( int thisInt )
    {
        enabled = true;

        oldScore = currentScore;
        deltaScore = thisInt;
        currentScore += deltaScore;
        scoreDelta.Begin(2);
        audio.Play();
    }

    public int GetCurrent()
    {
        return currentScore;
    }

    void SetDisplay( int thisScore )
    {
        // n0 adds group separators and no decimals, following the current culture, for example
        // 12345 becomes "12,345" in en-US.
        guiText.text = string.Format("{0:n0}",thisScore);
    }
}
