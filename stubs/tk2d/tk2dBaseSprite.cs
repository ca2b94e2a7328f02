// Stand-in for 2D Toolkit's tk2dBaseSprite (sprite values only; nothing is drawn).
using System.Collections.Generic;
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
	// One name <-> id table shared by every sprite, standing in for the sprite collections.
	static readonly Dictionary<string, int> idsByName = new Dictionary<string, int>();
	static readonly List<string> namesById = new List<string>();

	int _spriteId;
	Color _color = Color.white;
	Vector3 _scale = Vector3.one;

	public int spriteId
	{
		get { return _spriteId; }
		set { _spriteId = value; }
	}

	public Color color
	{
		get { return _color; }
		set { _color = value; }
	}

	public Vector3 scale
	{
		get { return _scale; }
		set { _scale = value; }
	}

	// As in tk2d, a flip is a negative scale on that axis.
	public bool FlipX
	{
		get { return _scale.x < 0; }
		set { _scale.x = value ? -Mathf.Abs(_scale.x) : Mathf.Abs(_scale.x); }
	}

	public tk2dSpriteDefinition CurrentSprite
	{
		get { return new tk2dSpriteDefinition(_spriteId >= 0 && _spriteId < namesById.Count ? namesById[_spriteId] : string.Empty); }
	}

	public int GetSpriteIdByName(string name)
	{
		int id;
		if (!idsByName.TryGetValue(name, out id))
		{
			id = namesById.Count;
			namesById.Add(name);
			idsByName[name] = id;
		}
		return id;
	}

	public void SetSprite(string spriteName)
	{
		spriteId = GetSpriteIdByName(spriteName);
	}
}

// The part of tk2d's sprite definition that is kept here: its name.
public class tk2dSpriteDefinition
{
	public string name;

	public tk2dSpriteDefinition(string name)
	{
		this.name = name;
	}
}
