/*
 * Drives one level button in the level-select grid. The GameObject's name is its level number.
 * SetState picks the sprite, label and clickability from the parent controller's sprites. OnClick
 * turns the number into a scene name and passes it back to that controller.
 */
using UnityEngine;
using UnityEngine.UI;

using calvolor.services;

public class ChoseLevelElement : MonoBehaviour {

	public const string LevelNamePattern = "L_{0}";
	public const string LevelNamePatternLTT = "L_0{0}";
	private int _numb;
	private Image _image;
	private Text _text;
	private ChoseLevelController _choseLevelController;

	private void Awake() {
		_numb = int.Parse(gameObject.name);
		_image = GetComponent<Image>();
		_text = transform.GetChild(0).GetComponent<Text>();
		_choseLevelController = GetComponentInParent<ChoseLevelController>();
	}

	public void SetState(LevelStatus state) {
		switch( state )
		{
			case LevelStatus.Closed:
				_image.sprite = _choseLevelController.Close;
				_text.gameObject.SetActive(false);
				GetComponent<Button>().interactable = false;
				break;
			case LevelStatus.Complited:
				_image.sprite = _choseLevelController.Complited;
				_text.gameObject.SetActive(false);
				GetComponent<Button>().interactable = true;
				break;
			case LevelStatus.Opened:
				_image.sprite = _choseLevelController.Numb;
				_text.gameObject.SetActive(true);
				_text.text = _numb.ToString();
				GetComponent<Button>().interactable = true;
				break;
		}
	}
	public void OnClick() {
		// Numbers below 10 get a leading zero, so name "7" gives "L_07" and name "12" gives
		// "L_12". A non-numeric name throws here, as it does in Awake.
		string pattern = int.Parse(name) < 10 ? LevelNamePatternLTT : LevelNamePattern;
		_choseLevelController.LevelChosed(string.Format(pattern, name));
	}
	
}
