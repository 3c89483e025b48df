using System;
using UnityEngine;

namespace calvolor.services {

	/// <summary>
	/// Settings and progress, all kept in PlayerPrefs. Statuses are saved as one comma-separated list
	/// of names, L_01 first.
	/// </summary>
	public class ConfigurationService {

		public const int LevelsCount = 10;
		private const string LevelStatusesKey = "LevelStatuses";
		private const string SoundsVolumeKey = "SoundsVolume";
		private const string MusicVolumeKey = "MusicVolume";
		private const string SoundStatusKey = "SoundStatus";
		private const string MusicStatusKey = "MusicStatus";

		/// <summary>
		/// With nothing saved the first level is Opened and the rest Closed.
		/// </summary>
		public LevelStatus[] LevelStatusesCtl {
			get {
				string saved = PlayerPrefs.GetString(LevelStatusesKey, string.Empty);
				if (saved == string.Empty) {
					LevelStatus[] statuses = new LevelStatus[LevelsCount];
					statuses[0] = LevelStatus.Opened;
					return statuses;
				}
				return Array.ConvertAll(saved.Split(','), s => (LevelStatus) Enum.Parse(typeof(LevelStatus), s.Trim()));
			}
			set {
				PlayerPrefs.SetString(LevelStatusesKey, string.Join(",", value));
			}
		}

		public float SoundsVolume {
			get { return PlayerPrefs.GetFloat(SoundsVolumeKey, 1); }
		}

		public float MusicVolume {
			get { return PlayerPrefs.GetFloat(MusicVolumeKey, 1); }
		}

		public bool SoundStatus {
			get { return PlayerPrefs.GetInt(SoundStatusKey, 1) == 1; }
			set { PlayerPrefs.SetInt(SoundStatusKey, value ? 1 : 0); }
		}

		public bool MusicStatus {
			get { return PlayerPrefs.GetInt(MusicStatusKey, 1) == 1; }
			set { PlayerPrefs.SetInt(MusicStatusKey, value ? 1 : 0); }
		}
	}
}
