using UnityEngine;

using calvolor.services;

public class ChoseLevelController : MonoBehaviour {

	[SerializeField]
	private Sprite _close;
	[SerializeField]
	private Sprite _complited;
	[SerializeField]
	private Sprite _numb;
	private ConfigurationService _configurationService;
	private GameUIController _gameUiController;
	/// <summary>
	/// Child order must match the status array: child i gets statuses[i], so there must be at
	/// least as many statuses as children.
	/// </summary>
	void Start () {
		_gameUiController = FindObjectOfType<GameUIController>();
		_configurationService = ServiceManager.GetInstance().GetService<ConfigurationService>();

		LevelStatus[] statuses = _configurationService.LevelStatusesCtl;
		for ( int i = 0; i < transform.childCount; i ++) {
			transform.GetChild(i).GetComponent<ChoseLevelElement>().SetState(statuses[i]);
		}
	}
	public void LevelChosed(string name) {
		_gameUiController.OpenLevel(name, LoadSceneType.Game);
	}

	/// <summary>
	/// Sprites are read by each ChoseLevelElement when its state is set.
	/// </summary>
	public Sprite Close {
		get
		{
				return _close;
		}
	}

	public Sprite Complited {
		get
		{
				return _complited;
		}
	}

	public Sprite Numb {
		get
		{
				return _numb;
		}
	}
	
}
