// Stand-in for Sony's PlayStation Mobile SDK (Sce.PlayStation.Core.Audio): opens the files, plays nothing.
namespace Sce.PlayStation.Core.Audio
{
	public enum SoundStatus
	{
		Stopped,
		Playing
	}

	public class Bgm
	{
		public Bgm(string path)
		{
			Sandbox.open(path);
		}

		public BgmPlayer CreatePlayer()
		{
			return new BgmPlayer();
		}
	}

	public class BgmPlayer
	{
		public float Volume;
		public bool Loop;

		public void Play()
		{
		}
	}

	public class Sound
	{
		public Sound(string path)
		{
			Sandbox.open(path);
		}

		public SoundPlayer CreatePlayer()
		{
			return new SoundPlayer();
		}
	}

	public class SoundPlayer
	{
		public float Volume;
		public SoundStatus Status = SoundStatus.Stopped;

		/// <summary>
		/// Plays nothing, so Status stays Stopped; the SDK plays the sound.
		/// </summary>
		public void Play()
		{
		}
	}
}
