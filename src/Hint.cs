/*
 * Holds a hint text, an optional sprite and an IsOpened flag that callers set. The text-only
 * constructor leaves the image null.
 */
using UnityEngine;

/// <summary>
/// Хинт - изображение и соответствующий текст
/// </summary>
public class Hint
{
	public string hint{ get { return _hint; } }
	public Sprite image{ get { return _image; } }
	public bool IsOpened{ get; set; }
	
	public Hint(string hint, Sprite image)
	{
		_hint = hint;
		_image = image;
	}
	public Hint(string hint)
	{
		_hint = hint;
	}
	public Hint(string hint, string texturePath) : this(hint, Resources.Load<Sprite>(texturePath)){}
		
	private string _hint;
	private Sprite _image;
}
