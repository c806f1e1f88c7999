using UnityEngine;

/// <summary>
/// Flies a "new highscore" splash in from the left, holds it, then flies it out to the right, at
/// most once until the score drops below minHighscore again.
/// </summary>
public class NewHighscore : MonoBehaviour
{

	
	private const float showTime = 1.5f;  //How long it takes for new highscore splash
	private const float flyTime = 0.2f;	//How long it takes for the highscore splash to fly onto and off the screen
    private const int minHighscore = 1000; //Players score must be greater than this number

	private const float startX = -1.7f;	//Beginning off screen
	private const float finishX = 1.7f;	//End off screen	
	
	public bool showHighscore = true;
	
	private float messageX = 0.25f;
	
	private float currentX;
	private float currentAlpha;
	private float startTime;
	private float screenMultiplier;

    private bool started = false;


	public static NewHighscore Instance;
	
	#region
	public AudioClip highscoreSound;
	#endregion
	
	// Use this for initialization
	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
        highscoreSound = SoundsProperties.Instance.highscoreSound     ;
		// 910 is the screen height used as the reference, so screenMultiplier is 1.0 at 910 pixels
		// tall.
		screenMultiplier = Screen.height / 910f;
		started = false;

	}
	
	// Update is called once per frame
	void Update ()
	{
		if (StatsController.Instance.Score < minHighscore)
		{
			// The score falls below the threshold only after a new run resets it, which re-arms
			// the splash for that run.
			showHighscore = true;
		}

		
		if(PersonController.stopped) //If the player has crashed then fade out
		{
			guiTexture.color = new Color(guiTexture.color.r, guiTexture.color.g, guiTexture.color.b, 0);
		}
		
		if (!PersonController.stopped && ! GameController.IsPaused)
		{
            //See whether we get a new high score and the player must have scored over 1000 and theres no high score on screen
			if (StatsController.Instance.Score > StatsController.Instance.HighestScore && showHighscore && ! started &&
				StatsController.Instance.Score > minHighscore)
			{
				started = true;
				transform.position = new Vector3(startX, transform.position.y, transform.position.z);
				currentX = transform.position.x;
				currentAlpha = 0;
				startTime = Time.time;			
			
                AudioController.PlaySound(highscoreSound);
			}
					
			
			if (started)
			{
				//fade in, then hold: Lerp clamps, so the splash rests at messageX fully shown whatever frame ended the fly-in
				if (Time.time <= startTime + flyTime + showTime)
				{
					currentX = Mathf.Lerp(startX, messageX, (Time.time - startTime) / flyTime);
					// Alpha starts at -2 so that it stays at or below zero for the first two
					// thirds of the 0.2s fly-in and becomes visible only near the end.
					currentAlpha = Mathf.Lerp(-2, 1, (Time.time - startTime) / flyTime);
				}
				//Fade out...
				if (Time.time > (startTime + flyTime + showTime))
				{
					currentX = Mathf.Lerp(messageX, finishX, (Time.time - startTime - flyTime - showTime) / flyTime);
					currentAlpha = Mathf.Lerp(1, -2, (Time.time - startTime - flyTime - showTime) / flyTime);
				}
				
				transform.position = new Vector3(currentX, transform.position.y, transform.position.z);
				guiTexture.color = new Color(guiTexture.color.r, guiTexture.color.g, guiTexture.color.b, currentAlpha);
				//Have we reached anywhere close to the end
				if (Time.time > startTime + flyTime + showTime + flyTime)
				{
					started = false;	
					showHighscore = false;

				}
			
				
				
				
			}
		
		}
		else //If the game isnt running then fade out
		{
			guiTexture.color = new Color(guiTexture.color.r, guiTexture.color.g, guiTexture.color.b, 0);
		}
	}
}
