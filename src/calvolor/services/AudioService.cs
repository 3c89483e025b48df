using System.Collections.Generic;
using UnityEngine;

namespace calvolor.services {

	/// <summary>
	/// Plays sounds on sources kept by name, and one music track at a time. The sources sit on an
	/// object that it makes and keeps across scene loads.
	/// </summary>
	public class AudioService {

		private const string MusicSourceName = "Music";

		private GameObject _sourcesObject;
		private readonly Dictionary<string, AudioSource> _sources = new Dictionary<string, AudioSource>();

		private ConfigurationService Configuration {
			get { return ServiceManager.GetInstance().GetService<ConfigurationService>(); }
		}

		/// <summary>
		/// Plays (true) or stops (false) the clip on the source kept under name. Nothing plays while
		/// sound is off.
		/// </summary>
		public void PlaySound(bool play, string name, bool loop, AudioClip clip) {
			if (play && !Configuration.SoundStatus) {
				return;
			}
			AudioSource source = GetSource(name);
			if (play) {
				source.clip = clip;
				source.loop = loop;
				source.volume = Configuration.SoundsVolume;
				source.Play();
			} else {
				source.Stop();
			}
		}

		public void PlayMenuTheme() {
			PlayMusic(Resources.Load<AudioClip>("Music/MenuTheme"));
		}

		public void PlaySoundtrack(int i) {
			PlayMusic(Resources.Load<AudioClip>("Music/Soundtrack" + i));
		}

		/// <summary>
		/// The new track replaces the one before; nothing plays while music is off.
		/// </summary>
		private void PlayMusic(AudioClip clip) {
			if (!Configuration.MusicStatus) {
				return;
			}
			AudioSource source = GetSource(MusicSourceName);
			source.Stop();
			source.clip = clip;
			source.loop = true;
			source.volume = Configuration.MusicVolume;
			source.Play();
		}

		private AudioSource GetSource(string name) {
			if (!_sourcesObject) {
				_sourcesObject = new GameObject("AudioService");
				Object.DontDestroyOnLoad(_sourcesObject);
				_sources.Clear();
			}
			AudioSource source;
			if (!_sources.TryGetValue(name, out source)) {
				source = _sourcesObject.AddComponent<AudioSource>();
				_sources.Add(name, source);
			}
			return source;
		}
	}
}
