using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The engine stand-in is one static world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartTests
{
	[Fact]
	public void ManagersPlaysMenuMusicAndShowsMainMenuWithPlaySelected()
	{
		Managers managers = Scenes.Start();
		Host.Frame();

		AudioSourceScript music = managers.GetComponentInChildren<AudioSourceScript>();
		Assert.Equal(AudioManager.Audio.MenuMusic, music.playingAudio);
		Assert.True(music.audio.isPlaying && music.audio.loop);
		Assert.Equal(managers.audioManager.music, music.audio.volume, 3);
		Assert.Equal(Animating_Window.WindowType.MAIN_MENU, managers.guiManager.currentState.GetCurrentWindow().GetWindowType());
		GUI.Drawn play = GUI.drawn.Single(d => d.text == "Play");
		Assert.Same(managers.resourceManager.selectedSkin.button, play.style);
	}
}
