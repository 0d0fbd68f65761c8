/*
 * Plays through the character screen and a run. Picking a character loads level 2 with its music,
 * analytics line and character. The unlock prompt tweens in and out, and Twitter posts only after
 * signing in. Touches on gaps, plankton and obstacles move score, speed and lives until game over
 * or the ending. Host.Press supplies the tap, Levels.Touch the collisions, and Wait advances
 * frames by time.
 */
using UnityEngine;
using Xunit;

public class GameTests : Scene {
	/// <summary>
	/// Looked up afresh on each call rather than cached.
	/// </summary>
	static CharacterSelectEvent Select(){
		return Find<CharacterSelectEvent>();
	}

	[Fact]
	public void ChoosingACharacterStartsTheRun(){
		Load(1);
		Select().Character(2);
		Assert.True(Select().CharacterSelected[2].activeSelf);
		Assert.False(Select().CharacterSelected[0].activeSelf);
		// The selection is checked before settling; level 2 has loaded and the chosen character's
		// music plays at volume 0.5 only after Settle.
		Levels.Settle();
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(2, Game.Instance.characterIndex);
		Assert.False(Game.Instance.isLoading);
		Assert.Equal("BGM2", AudioManager.defaultEmitter.clip.name);
		Assert.Equal(0.5f, AudioManager.defaultEmitter.volume);
		Assert.Contains("one-shot select", output.ToString());
		Assert.Contains("[flurry] Character Select {Name=Cam}", output.ToString());
	}

	[Fact]
	public void UnlockPromptTweensInAndHidesAfterTweeningOut(){
		Load(1);
		Assert.Equal(Color.grey, Select().gloria.color);
		GameObject panel = Select().dropdownParent;
		Select().OpenUnlockChar();
		Assert.True(panel.activeSelf);
		Wait(1.1f);
		Assert.Equal(Vector3.zero, Select().dropdown.transform.localPosition);
		Select().CloseUnlockChar();
		Wait(1.1f);
		// Right after the 1.1 s tween-out the panel is still shown; it is hidden only a few frames
		// later, and by then the tween's finish callbacks are cleared.
		Assert.True(panel.activeSelf);
		Assert.True(Select().dropdown.transform.localPosition.y > 300);
		Wait(0.2f);
		Assert.False(panel.activeSelf);
		Assert.Empty(Select().dropdown.onFinished);
	}

	[Fact]
	public void TwitterSignsInThenPosts(){
		// A fresh handler is installed so the first post only signs in and the second one posts.
		TwitterHandler.Instance = new TwitterHandler();
		Load(1);
		Select().PostToTwitter();
		Assert.DoesNotContain("posted", output.ToString());
		Select().PostToTwitter();
		Assert.Contains("[twitter] posted: I have just unlocked Gloria!", output.ToString());
	}

	[Fact]
	public void LoaderMakesTheChosenCharacter(){
		Load(1);
		Game.Instance.IChoose(3);
		Game.Instance.LoadLevel(2);
		Levels.Settle();
		Fish fish = Find<Fish>();
		Assert.Equal("Character3", fish.name);
		Assert.Same(fish.gameObject, fish.myAnimator.gameObject);
		// Compared to three decimal places because the scale is a float.
		Assert.Equal(1.2f, fish.transform.localScale.x, 3);
		Assert.Equal(-4.61f, Physics2D.gravity.y);
	}

	[Fact]
	public void RunGainsAndLosesLivesUntilGameOver(){
		Load(1);
		Select().Character(2);
		Levels.Settle();
		InGameUIEvents ui = Find<InGameUIEvents>();
		Host.Press();
		Levels.Settle();
		Assert.Equal(InGameState.FishCanSwim, Game.Instance.inGameState);
		Assert.False(ui.tapToSwim.activeSelf);
		Assert.True(Find<Fish>().transform.position.y > 0);
		Assert.True(ui.level.position.x < 0);
		// Ten gaps give a score of 10 and raise the speed to 2.5.
		for(int i = 0; i < 10; i++)
			Levels.Touch("Gap");
		Assert.Equal("10", ui.obstacleLabel.text);
		Assert.Equal(2.5f, ui.speed);
		// A plankton adds a life, shown as 2, and its object is gone after the next frame.
		Levels.Touch("Plankton");
		Assert.Equal("2", ui.lifeLabel.text);
		Host.Step();
		Assert.Null(GameObject.FindGameObjectWithTag("Plankton"));

		Levels.Touch("Obstacle");
		Assert.Equal("1", ui.lifeLabel.text);
		Assert.True(ui.heartBreakAnim.enabled);
		Assert.True(ui.splashWhite.activeSelf);
		Assert.True(GameObject.FindGameObjectWithTag("BGCamera").GetComponent<CameraController>().shakeIntensity > 0);
		// A second obstacle right after the first costs no life, since the label stays at 1.
		Levels.Touch("Obstacle");
		Assert.Equal("1", ui.lifeLabel.text);
		Wait(0.2f);
		Assert.False(ui.splashWhite.activeSelf);

		// With no further touches the run is expected to end within five seconds with lives at 0,
		// and the game-over panel to show the score of 10 after another 2.5 s.
		Wait(5);
		Assert.Equal(InGameState.FishDied, Game.Instance.inGameState);
		Assert.Equal("0", ui.lifeLabel.text);
		Wait(2.5f);
		Assert.True(ui.gameOverPanel.activeSelf);
		Assert.Equal("10", ui.gameOverScore.text);
	}

	[Fact]
	public void EnoughGapsReachTheEnding(){
		Load(1);
		Select().Character(1);
		Levels.Settle();
		// Lowering triggerCount to 3 lets three gaps finish the run.
		Find<Fish>().triggerCount = 3;
		Host.Press();
		Levels.Settle();
		for(int i = 0; i < 3; i++)
			Levels.Touch("Gap");
		Assert.Contains("[flurry] Game End {Character=Luke, Score=3}", output.ToString());
		// The ending level 3 loads a short while after the final gap, not on the same frame.
		Wait(0.2f);
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal(InGameState.FishReachEnd, Game.Instance.inGameState);
	}
}
