// One test for each part of the game, and the rules the parts rest on: each builds scene "main" with the example's builder and plays it frame by frame.
// They run one at a time in this one class, since the engine's state is static.
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class GameTests {
	/// <summary>
	/// The engine, time scale and saved settings are static, so each test resets them. The time
	/// scale goes back to 1 because a paused test leaves it at 0. The language is stored before
	/// load, and 0 is Portuguese.
	/// </summary>
	static GameManager start(int language = 0) {
		Time.timeScale = 1;
		PlayerPrefs.SetInt("language", language);
		Example.load();
		return GameManager.singleTone;
	}

	/// <summary>
	/// Runs at most 3000 frames, 60 seconds, and fails if the condition is still false then.
	/// </summary>
	static void until(Func<bool> done) {
		for (int i = 0; i < 3000 && !done(); i++) {
			Example.run(0.02f);
		}
		Assert.True(done());
	}

	/// <summary>
	/// Pushes one frame at a time until the printed state says the piece has left the game.
	/// </summary>
	static void crash() {
		until(() => Example.command("mouse 0.9 0.02").Contains("not in game"));
	}

	static Text label => GameManager.singleTone.textLabel.GetComponent<Text>();
	static string title => GameObject.Find("Title").GetComponent<Text>().text;

	[Fact]
	public void menuOpensInPortugueseAndThePieceRisesFiveSecondsLater() {
		Transform piece = start().player.transform;
		Assert.Equal("Toque para jogar", title);
		Assert.True(GameManager.singleTone.player.freeMoviment);
		// After load's two frames plus 4.9 s the piece still waits at -6. It stands at -3 five
		// seconds later.
		Example.run(4.9f);
		Assert.Equal(-6, piece.localPosition.y);
		Example.run(5);
		Assert.Equal(-3, piece.localPosition.y);
	}

	[Fact]
	public void playSpawnsTheFirstLevelWithItsTextAndSpeed() {
		GameManager manager = start();
		Example.command("play");
		Assert.Null(GameObject.Find("Credit"));
		Assert.Contains("Hide", manager.menuAnimator.triggers);
		// The first level appears 8 above the piece's frame at -6.
		Assert.Equal(-6 + 8, Object.FindObjectOfType<LevelInfo>().transform.position.y);
		Assert.Equal("Nível 1", label.text);
		Example.run(1);
		Assert.Equal(1, label.color.a);
		Assert.Equal(2, manager.player.yVelocity);
		// By 5.2 s after play the label has faded out and play has begun.
		Example.run(4.2f);
		Assert.Equal(0, label.color.a);
		Assert.True(manager.pauseButton.activeSelf && manager.player.inGame && !manager.player.freeMoviment);
	}

	[Fact]
	public void theMousePushesThePieceAwayAndTheSpringDrawsItBack() {
		Transform piece = start().player.transform;
		Example.command("play");
		Example.command("mouse 0.5 0.1");
		// A press at the centre, x 0.5, gives no push.
		Assert.Equal(0, piece.position.x);
		Example.command("mouse 0.1 1");
		Assert.True(piece.position.x > 0.5f);
		Example.command("wait 2");
		// The last argument compares to one decimal place.
		Assert.Equal(0, piece.position.x, 1);
	}

	[Fact]
	public void theFirstTouchPushesThePieceAway() {
		Transform piece = start().player.transform;
		Example.command("play");
		Example.command("touch 0.9 1");
		Assert.True(piece.position.x < -0.5f);
	}

	[Fact]
	public void anObstacleBreaksThePieceWhichIsRebornAndTheLevelRebuilt() {
		GameManager manager = start();
		// Waits out the rise first, so the crash happens in play.
		Example.run(9);
		Example.command("play");
		LevelInfo level = Object.FindObjectOfType<LevelInfo>();
		Transform piece = manager.player.transform;
		crash();
		Assert.True(manager.breakSound.isPlaying);
		// Child 0 is Whole and child 1 the first Fragment, as built in buildMain.
		Assert.False(piece.GetChild(0).gameObject.activeSelf);
		Assert.True(piece.GetChild(1).gameObject.activeSelf);
		Example.run(1.1f);
		Assert.Equal(new Vector3(0, -3), piece.localPosition);
		// The frame returns to 8 below the rebuilt level.
		Assert.Equal(level.transform.position.y - 8, piece.parent.position.y);
		Assert.True(piece.GetChild(0).gameObject.activeSelf);
		Example.run(0.6f);
		Assert.True(manager.player.inGame);
		Assert.False(piece.GetChild(1).gameObject.activeSelf);
		Assert.NotSame(level, Object.FindObjectOfType<LevelInfo>());
	}

	[Fact]
	public void leavingTheScreenBreaksThePiece() {
		GameManager manager = start();
		Example.run(0.02f);
		// Before play, leaving the screen breaks nothing. In play, x 3 keeps the piece in game and
		// x 3.05 breaks it.
		manager.player.transform.localPosition = new Vector3(3.05f, -6);
		Example.run(0.02f);
		Assert.False(manager.breakSound.isPlaying);
		manager.player.transform.localPosition = new Vector3(0, -6);
		Example.command("play");
		manager.player.transform.localPosition = new Vector3(3, -6);
		Example.run(0.02f);
		Assert.True(manager.player.inGame);
		manager.player.transform.localPosition = new Vector3(3.05f, -6);
		Example.run(0.02f);
		Assert.False(manager.player.inGame);
	}

	[Fact]
	public void theLevelsLeadToTheWinAndBackToTheMenu() {
		GameManager manager = start();
		Example.command("play");
		until(() => Object.FindObjectOfType<LevelInfo>().levelNumber == 1);
		Assert.Equal("Nível 2", label.text);
		Example.run(1);
		Assert.Equal(3, manager.player.yVelocity);
		until(() => label.text == "Você venceu!");
		Example.run(5);
		Assert.Equal("Obrigado por Jogar", label.text);
		Example.run(5.1f);
		Assert.NotNull(GameObject.Find("Credit"));
	}

	[Fact]
	public void pauseStopsTimeAndTapsAndTheBreakSoundDuringAReset() {
		GameManager manager = start();
		Example.command("play");
		Example.command("pause");
		Assert.Equal(0, Time.timeScale);
		Assert.True(manager.pausePanel.activeSelf && !manager.pauseButton.activeSelf);
		Vector3 handler = manager.player.transform.parent.position;
		// With the time scale at 0 no fixed step runs, so neither the push nor the frame's motion
		// takes effect.
		Example.command("mouse 0.1 1");
		Assert.Equal(0, manager.player.GetComponent<Rigidbody2D>().velocity.x);
		Assert.Equal(handler, manager.player.transform.parent.position);
		Example.command("resume");
		Assert.Equal(1, Time.timeScale);
		Assert.True(!manager.pausePanel.activeSelf && manager.pauseButton.activeSelf);
		crash();
		Example.command("pause");
		// Pausing stops the break sound, and resuming plays what was left of it.
		Assert.False(manager.breakSound.isPlaying);
		Example.command("resume");
		Assert.True(manager.breakSound.isPlaying);
	}

	[Fact]
	public void theMenuButtonBringsTheMenuBackWithTimeRunning() {
		start();
		Example.command("play");
		Example.command("pause");
		Example.command("menu");
		Assert.NotNull(GameObject.Find("Credit"));
		Assert.False(GameManager.singleTone.player.inGame);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void theChosenLanguageIsStoredAndFollowed() {
		start();
		Example.command("english");
		Assert.Equal("Tap to play", title);
		Example.command("portugues");
		Assert.Equal("Toque para jogar", title);
		Example.command("english");
		Example.command("play");
		Assert.Equal("Level 1", label.text);
	}

	[Fact]
	public void theObstaclesSwingSpinAndSlideWhenActivated() {
		start();
		Example.command("play");
		// 0.04 s is the two frames that play runs.
		Assert.Equal(1.8f + 0.5f * Mathf.Sin(2 * 0.04f + Mathf.PI / 2), GameObject.Find("Swing").transform.localPosition.x, 4);
		Assert.Equal(90 * 0.04f, GameObject.Find("Spinner").transform.eulerAngles.z, 4);
		SideMoviment slider = Object.FindObjectOfType<SideMoviment>();
		TraonsformMover mover = Object.FindObjectOfType<TraonsformMover>();
		Assert.Same(GameObject.Find("Door").transform, mover.target);
		until(() => !slider.enabled && !mover.enabled);
		Assert.Equal(new Vector3(-0.6f, 12), slider.transform.localPosition);
		Assert.Equal(mover.to.localPosition, mover.target.localPosition);
	}

	[Theory]
	[InlineData(0, 0)]
	[InlineData(0.5f, 0.5f)]
	[InlineData(1, 1)]
	public void mySigmoidIsClampedAndCentred(float x, float expected) {
		// Inputs 0, 0.5 and 1 give back 0, 0.5 and 1.
		Assert.Equal(expected, start().mySigmoid(x));
	}
}
