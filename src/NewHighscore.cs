/*
 * Shows a banner once per run when the score passes both the stored highest score and 1000. The
 * banner flies in from x = -1 over 1 second, holds for 1.5 seconds, then flies out to x = 1.7 over
 * 1 second. It is hidden while the person is stopped or the game is paused. showHighscore turns
 * false after a showing and back to true only once the score drops below 1000 again.
 */
using UnityEngine;

public class NewHighscore : MonoBehaviour
{
	public static NewHighscore Instance;

    private const float showTime = 1.5f;
    private const float flyTime = 1.0f;
    private const int minHighscore = 1000;
	
	private const float startX = -1.0f;
	private const float finishX = 1.7f;
	
	public AudioClip highscoreSound;
	
	public bool showHighscore = true;
    
	private float messageX = 0.25f;
	
	private bool started;
  
    private float currentX;
    private float currentAlpha;

    private float startTime;
    private float screenMultiplier;

    void Awake()
    {
        Instance = this;
    }

    void Start ()
	{
		highscoreSound = SoundsProperties.Instance.highscoreSound;
        // The resting position scales with screen height: a 1820-pixel screen gives 0.25 × 2 =
        // 0.5.
        screenMultiplier = Screen.height / 910.0f;
        messageX = messageX * screenMultiplier;
        started = false;
    }
	
	void Update ()
    {
		if (StatsController.Instance.Score < minHighscore)
		{
			showHighscore = true;
		}
		
		if (PersonController.stopped)
		{
			guiTexture.color = new Color(guiTexture.color.r,guiTexture.color.g,guiTexture.color.b,0.0f);
		}
		
		if (!PersonController.stopped && !GameController.IsPaused)
		{
	        if (StatsController.Instance.Score > StatsController.Instance.HighestScore && showHighscore && !started && StatsController.Instance.Score > minHighscore)
	        {
	            started = true;
				transform.position = new Vector3(startX,transform.position.y,transform.position.z);
				currentX = transform.position.x;
				currentAlpha = 0.0f;
			    startTime = Time.time;
				AudioController.PlaySound(highscoreSound);
	        }
			
	        if (started)
	        {
				if (Time.time <= startTime + flyTime)
				{
					currentX = Mathf.Lerp(startX,messageX, (Time.time - startTime) / flyTime);
					// Alpha runs from -2 to 1, so the banner stays fully transparent for the first
					// two-thirds of the fly-in. Halfway through, the alpha is still -0.5.
					currentAlpha = Mathf.Lerp(-2.0f,1.0f, (Time.time - startTime) / flyTime);
				}
				
				if (Time.time > startTime + flyTime + showTime)
				{
					currentX = Mathf.Lerp(messageX, finishX, (Time.time - startTime -flyTime -showTime) / flyTime);
					currentAlpha = Mathf.Lerp(1.0f,-2.0f, (Time.time - startTime -flyTime -showTime) / flyTime);
				}
				
				transform.position = new Vector3(currentX,transform.position.y, transform.position.z);
				guiTexture.color = new Color(guiTexture.color.r,guiTexture.color.g,guiTexture.color.b,currentAlpha);
			
				// After the full 3.5 seconds the animation stops, and it will not restart until
				// showHighscore is reset.
				if (Time.time > startTime + flyTime + showTime+ flyTime)
				{
					started = false;
					showHighscore = false;
				}
			}
		}
		else
		{
			guiTexture.color = new Color(guiTexture.color.r,guiTexture.color.g,guiTexture.color.b,0.0f);
		}
	}
}
