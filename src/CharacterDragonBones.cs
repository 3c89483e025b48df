/*
 * Builds a DragonBones armature the first time a subclass calls OnEnableInit, attaches it under
 * this object and keeps its animation in _animator for subclasses to drive. OnDisableInit stops
 * that animation, so it needs OnEnableInit to have run first, or _animator is still null.
 */
using UnityEngine;

using DragonBones;

public abstract class CharacterDragonBones : MonoBehaviour 
{
    [SerializeField] private string _dataAsset;
    [SerializeField] private string _textureAtlasData;
	[SerializeField] private string _componentName;
		
	[SerializeField] protected string _animationPattern;

	protected bool _isInitedDragonBones;
	protected DragonBones.Animation _animator;

	[SerializeField] private int _orderOnLayer = 5;
	
	#region Public Methods

	protected void OnEnableInit()
	{
		InitDragonBones();	
	}

	private void InitDragonBones()
	{
		// The flag keeps a later enable from loading the data again and building a second
		// armature.
		if(!_isInitedDragonBones)
		{
		    UnityFactory.factory.LoadDragonBonesData(_dataAsset);
			UnityFactory.factory.LoadTextureAtlasData(_textureAtlasData);
			
            UnityArmatureComponent armatureComponent = UnityFactory.factory.BuildArmatureComponent(_componentName);
			armatureComponent.sortingOrder = _orderOnLayer;
			armatureComponent.gameObject.transform.parent = this.transform;
			// The armature is scaled 45 times on every axis relative to this object.
			armatureComponent.gameObject.transform.localScale = new Vector3(45.0f, 45.0f, 45.0f);
			armatureComponent.gameObject.transform.localPosition = Vector3.zero;

			_animator = armatureComponent.animation;

			_isInitedDragonBones = true;
		}
	}

    protected void OnDisableInit()
	{
		_animator.Stop(null);
	}
	#endregion

}
