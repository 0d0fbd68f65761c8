/*
 * Drives the AudioManager that loading level 1 sets up and checks it through PlayerPrefs, the
 * AudioSource count in the scene, and the lines in the console output that each Scene captures.
 * The first test covers seeded settings, playback, reuse of a looping source, timed source cleanup
 * and saving volume on disable. The second covers switches, a bad index and a level change. The
 * third covers swapping the background music and going back.
 */
using UnityEngine;
using Xunit;

public class AudioTests : Scene {
	[Fact]
	public void SettingsAreSeededPlayedAndSaved(){
		Load(1);
		AudioManager audio = AudioManager.instance;
		Assert.Equal(1f, PlayerPrefs.GetFloat("MusicVolume"));
		Assert.Equal(1, PlayerPrefs.GetInt("SoundEnabled"));
		audio.playSound(new AudioClip("splash"), false);
		AudioClip bubbles = new AudioClip("bubbles");
		audio.playSound(bubbles, true);
		// The count is taken after the first looping play, so the next line can show that
		// repeating the same clip adds no AudioSource.
		int sources = Object.FindObjectsOfType(typeof(AudioSource)).Length;
		audio.playSound(bubbles, true);
		Assert.Equal(sources, Object.FindObjectsOfType(typeof(AudioSource)).Length);
		audio.playSoundEffect(3);
		audio.AddFX(new AudioClip("flap"));
		audio.PlaySoundEffect(0);
		audio.playSoundAtPoint(new AudioClip("pop", 0.5f), Vector3.one);
		string heard = output.ToString();
		Assert.Contains("one-shot splash at 1", heard);
		Assert.Contains("play bubbles at 1", heard);
		// Effect index 3 is expected to be heard as the gap clip at volume 0.7, the same level the
		// added flap effect gets at index 0.
		Assert.Contains("one-shot gap at 0.7", heard);
		Assert.Contains("one-shot flap at 0.7", heard);
		Assert.Contains("pop at (1.00, 1.00, 1.00)", heard);
		sources = Object.FindObjectsOfType(typeof(AudioSource)).Length;
		// Waiting 0.6 seconds, longer than the 0.5 passed with the pop clip, should remove exactly
		// one AudioSource.
		Wait(0.6f);
		Assert.Equal(sources - 1, Object.FindObjectsOfType(typeof(AudioSource)).Length);

		audio.m_musicVolume = 0.3f;
		// The emitter volume is checked only after a frame has run, which is when the new field
		// value is expected to reach it.
		Host.Step();
		Assert.Equal(0.3f, AudioManager.defaultEmitter.volume);
		// Deactivating the manager's object is what is expected to write the volume back to
		// PlayerPrefs.
		audio.gameObject.SetActive(false);
		Assert.Equal(0.3f, PlayerPrefs.GetFloat("MusicVolume"));
	}

	[Fact]
	public void SwitchesIndexesAndLevelsRuleWhatIsHeard(){
		Load(1);
		AudioManager audio = AudioManager.instance;
		audio.playSoundEffect(9);
		Assert.Contains("Invalid index", output.ToString());

		audio.musicEnabled = false;
		audio.playSound(new AudioClip("splash"), false);
		Assert.False(AudioManager.defaultEmitter.isPlaying);
		Assert.DoesNotContain("splash", output.ToString());

		audio.soundEnabled = false;
		audio.playSoundEffect(3);
		Assert.DoesNotContain("gap", output.ToString());

		audio.soundEnabled = true;
		audio.AddFX(new AudioClip("flap"));
		// After level 3 loads, the flap effect added earlier is expected to be gone and the music
		// volume back at 1.
		Load(3);
		audio.PlaySoundEffect(0);
		Assert.DoesNotContain("flap", output.ToString());
		Assert.Equal(1f, audio.m_musicVolume);
	}

	[Fact]
	public void BackgroundMusicChangesAndReturns(){
		Load(1);
		Assert.Equal("Theme", AudioManager.defaultEmitter.clip.name);
		Assert.True(AudioManager.defaultEmitter.isPlaying);
		AudioManager.instance.PlayChangeBGM(3);
		Assert.Equal("BGM3", AudioManager.defaultEmitter.clip.name);
		Assert.True(AudioManager.defaultEmitter.loop);
		AudioManager.instance.BackToRealBGM();
		Assert.Equal("Theme", AudioManager.defaultEmitter.clip.name);
	}
}
