/*
 * Runs the end-of-level results window. onOpen freezes play and resets the stars, the rating
 * slider and the experience readout. It then starts a coroutine on the PlayerMenu that fills the
 * rating slider toward currentExperience/maxExperience, lighting stars at the start, at half and
 * at full. The same coroutine counts the earned experience up in the text, walks the level slider
 * across the playerLevel_experience thresholds and saves through the level manager.
 * AddAdsExperience spends the ads bonus the coroutine computed, so the coroutine must run first;
 * onClose restarts the enemies.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[System.Serializable]
public class Content_windowLevelDone
{
	/// <summary>
	/// Slider units per second. The rating slider fills 0..1 in 0.8 s, and the experience count
	/// also takes about 0.8 s, because its speed is scaled by the amount to count.
	/// </summary>
	protected const float SLIDER_ANIMATION_SPEED = 1.25f;

	protected Player player;
	protected PlayerMenu playerMenu;
	
	public Text rateText;
	public Slider rateSlider;
	public GameObject[] stars;
	/// <summary>
	/// Built in onOpen to match the stars array index for index; the coroutine and AddAdsExperience
	/// index it, so onOpen must run before them.
	/// </summary>
	protected Animator[] starsAnimator;
	/// <summary>
	/// Number of stars the rating animation lit, 1 to 3; AddAdsExperience relights exactly this
	/// many.
	/// </summary>
	protected int lastStarsCount;
	
	public Text experienceText;
	public Text experienceValue;
	/// <summary>
	/// Set only when the level earned positive experience; AddAdsExperience adds the ads bonus to
	/// it for the shown total.
	/// </summary>
	protected int lastCurrentExperienceAdded;
	
	public Text characterNameText;

	public Text levelValue;
	public Slider levelSlider;
	
	public GameObject buttonExtraXp;
    public GameObject buttonShare;
	public GameObject buttonNextLevel;

    
    /// <summary>
    /// Must be called before any other member, since all of them dereference player or playerMenu.
    /// </summary>
    public void onAwake(Player player, PlayerMenu playerMenu)
	{
		this.player = player;
		this.playerMenu = playerMenu;
	}
	
	public void Translate()
	{
		rateText.text = player.translator.menuWords[47];
		experienceText.text = player.translator.menuWords[48];
		characterNameText.text = player.playerStats.getCharacterName();
	}
	
	public void onOpen()
	{
		player.levelDone = true;
		player.playerInterface.systemInterface.SetActive(false);

		if(player.isTutorialEnabled)
			player.levelManager.tutorial.SetTutorialOff();

		player.StopEnemies();
		
		rateSlider.value = 0f;
		lastStarsCount = 0;
		
		// Animators are looked up on every open; each star starts hidden until the coroutine
		// reveals it.
		starsAnimator = new Animator[stars.Length];
		for(int i = 0; i < stars.Length; i++)
		{
			starsAnimator[i] = stars[i].GetComponent<Animator>();
			stars[i].SetActive(false);
		}
		
		experienceValue.text = 0.ToString();
		
		levelSlider.value = player.playerExperience.experience_Percent;
		// Levels are zero-based in the data, so the label shows currentLevel + 1.
		levelValue.text = player.translator.menuWords[25] + " " + (player.playerExperience.currentLevel+1);
		
		buttonNextLevel.SetActive(false);
		buttonExtraXp.SetActive(false);
		
		// Clamps the ratio passed below to at most 1; for example, 130 of 100 becomes 100, giving
		// target 1.0, which the third star needs.
		if(player.levelManager.currentExperience > player.levelManager.maxExperience)
			player.levelManager.currentExperience = player.levelManager.maxExperience;
		
		// This class is not a MonoBehaviour, so the coroutine is started on the PlayerMenu.
		playerMenu.StartCoroutine(updateRateSliderAnimation((float)player.levelManager.currentExperience/player.levelManager.maxExperience));
	}
	
	public IEnumerator updateRateSliderAnimation(float targetValue)
	{
		// The first star is shown even when the rating is zero.
		lastStarsCount = 1;
		stars[0].SetActive(true);
		starsAnimator[0].enabled = true;
		
		bool secondStar = false;
		
		// The ads bonus is a quarter of the level's experience, minus what lastAdsExperience
		// already granted; for example, 200 experience gives 50, and a previous 20 leaves 30 to
		// add.
		player.levelManager.currentAdsExperience = (int) (player.levelManager.currentExperience*0.25f);
		player.levelManager.adsExperience_toAdd = player.levelManager.currentAdsExperience - player.levelManager.lastAdsExperience;
		
		// A target of 0 skips the animation entirely; at 60 fps each frame adds about 0.021.
		while(rateSlider.value < targetValue)
		{
			yield return null;
			
			float newValue = rateSlider.value + SLIDER_ANIMATION_SPEED * Time.deltaTime;
			
			// Second star at half the rating, not at a frame's step past a target below it.
			if(!secondStar && Mathf.Min(newValue, targetValue) >= 0.5f)
			{
				secondStar = true;
				lastStarsCount = 2;
				stars[1].SetActive(true);
				starsAnimator[1].enabled = true;
			}
			
			// Snapping to the target stops any overshoot, and the third star needs an exact 1,
			// which the clamp in onOpen yields when experience reached the maximum.
			if(newValue >= targetValue)
			{
				newValue = targetValue;
				
				if(newValue == 1f)
				{
					lastStarsCount = 3;
					stars[2].SetActive(true);
					starsAnimator[2].enabled = true;
				}
			}
			
			rateSlider.value = newValue;
		}
		
		// Experience earned in this level, measured against what was recorded before it.
		int experienceTarget = player.levelManager.currentExperience - player.levelManager.lastExperience;
		
		if(experienceTarget > 0)
		{
			float currentExperienceValue = 0f;
			float experienceSpeed =  experienceTarget * SLIDER_ANIMATION_SPEED;
			
			// Apply the experience added to the texts before
			while(currentExperienceValue < experienceTarget)
			{
				yield return null;
				currentExperienceValue += experienceSpeed * Time.deltaTime;
				
				if(currentExperienceValue >= experienceTarget)
					currentExperienceValue = experienceTarget;
					
				experienceValue.text = currentExperienceValue.ToString("0");
			}
			
			lastCurrentExperienceAdded = player.levelManager.currentExperience;
			
			// The level bar is animated and saved only below the last table entry.
			if(player.playerExperience.currentLevel < player.playerExperience.playerLevel_experience.Length-1)
			{
				int temporaryLevel = player.playerExperience.currentLevel;
				// Progress within the current level; for example, thresholds 100 and 250 with 160
				// experience give 60 of 150, a slider value of 0.4.
				float currentLevelExperience = player.playerExperience.experience_Current - player.playerExperience.playerLevel_experience[temporaryLevel];
				float maxLevelExperience = player.playerExperience.playerLevel_experience[temporaryLevel + 1] - player.playerExperience.playerLevel_experience[temporaryLevel];
				
				int experienceToAdd = experienceTarget;
				
				while(experienceToAdd > 0)
				{
					yield return null;
					
					// Whole units per frame with a floor of one, so the count always finishes; the
					// int cast drops fractions.
					int experienceAddedInThisFrame = (int) (experienceSpeed * Time.deltaTime);
					if(experienceAddedInThisFrame <= 0)
						experienceAddedInThisFrame = 1;
					
					currentLevelExperience += experienceAddedInThisFrame;
					
					// Crossing a threshold carries the overflow into the next span; for example,
					// 160 of 150 becomes 10 of the next.
					if(currentLevelExperience >= maxLevelExperience)
					{
						// The last table entry acts as a ceiling: reaching it stops the count and
						// shows a full bar.
						if(temporaryLevel + 1 < player.playerExperience.playerLevel_experience.Length-1)
						{
							temporaryLevel++;
							levelValue.text = player.translator.menuWords[25] + " " + (temporaryLevel + 1);
							
							currentLevelExperience -= maxLevelExperience;
							maxLevelExperience = player.playerExperience.playerLevel_experience[temporaryLevel + 1] - player.playerExperience.playerLevel_experience[temporaryLevel];
						}
						else
						{
							experienceToAdd = 0;
							levelSlider.value = 1f;
						}
					}
					
					if(experienceToAdd > 0)
					{
						levelSlider.value = currentLevelExperience / maxLevelExperience;
						experienceToAdd -= experienceAddedInThisFrame;
					}
				}
				
				player.levelManager.SaveExperienceToPlayer_EndLevel();
			}
		}
		
		buttonNextLevel.SetActive(true);
		
		if(player.levelManager.adsExperience_toAdd > 0)
			buttonExtraXp.SetActive(true);
	}
	
	/// <summary>
	/// Shows the total with the bonus and moves the level bar by adsExperience_toAdd, handling at
	/// most one threshold crossing. It then saves and reopens this window.
	/// </summary>
	public void AddAdsExperience()
	{
		player.levelDone = true;
		
		buttonExtraXp.SetActive(false);
		
		experienceValue.text = (lastCurrentExperienceAdded + player.levelManager.currentAdsExperience).ToString("0");
		
		// At the last table entry the span below it stands in, so the slider shows full.
		int currentLevel = Mathf.Min(player.playerExperience.currentLevel, player.playerExperience.playerLevel_experience.Length-2);
		float currentLevelExperience = player.playerExperience.experience_Current - player.playerExperience.playerLevel_experience[currentLevel];
		float maxLevelExperience = player.playerExperience.playerLevel_experience[currentLevel + 1] - player.playerExperience.playerLevel_experience[currentLevel];
				
		currentLevelExperience += player.levelManager.adsExperience_toAdd;
		
		if(currentLevelExperience >= maxLevelExperience)
		{
			if(currentLevel + 1 < player.playerExperience.playerLevel_experience.Length-1)
			{
				currentLevel++;
				levelValue.text = player.translator.menuWords[25] + " " + (currentLevel + 1);
							
				currentLevelExperience -= maxLevelExperience;
				maxLevelExperience = player.playerExperience.playerLevel_experience[currentLevel + 1] - player.playerExperience.playerLevel_experience[currentLevel];
				
				levelSlider.value = currentLevelExperience / maxLevelExperience;
			}
			else
			{
				currentLevelExperience = 0f;
				levelSlider.value = 1f;
			}
		}
		else
		{
			levelSlider.value = currentLevelExperience / maxLevelExperience;
		}
		
		player.levelManager.SaveAdsExperienceToPlayer();
		
		// All windows are reset, then this one is shown again.
		player.playerMenu.turnOffAllWindows();
		player.playerMenu.windowLevelDone.SetActive(true);
		
		// Keep turned on the particle stars
		for(int i = 0; i < lastStarsCount; i++)
		{
			// Animators are disabled and the colour and scale are set directly, so the stars
			// appear in their end state without replaying.
			stars[i].SetActive(true);
			starsAnimator[i].enabled = false;
			stars[i].GetComponent<Image>().color = Color.white;
			stars[i].transform.localScale = new Vector3(1f, 1f, 1f);
		}
	}
	
	public void onClose()
	{
		// Counterpart of StopEnemies in onOpen.
		player.StartEnemies();
	}
}
