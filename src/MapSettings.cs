/*
 * Chooses a phone or tablet layout profile once in Awake from the screen diagonal in inches, then
 * answers per-level lookups by indexing that profile's lists with the level number. Map uses it to
 * size the grid and MinionsManager to scale new minions, so every list needs an entry for each
 * level that can be reached.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

[System.Serializable]
public class DeviceSettings
{
	public List<Vector2> CellSize;
	public List<Vector2> Spacing;
	public List<int> PaddingLeft;
	public List<int> PaddingTop;
	public List<int> ConstraightCount;
	public List<float> CrateScale;
	public List<float> MinionScale;
}

public class MapSettings : SingletonBehaviour<MapSettings>
{
	public static MapSettings Instance;

	public DeviceType DeviceType;

	[Space(10)]
	public DeviceSettings Phone;
	[Space(10)]
	public DeviceSettings Tablet;

	DeviceSettings _currSettings;

	void Awake()
	{
		Instance = this;
		// Example: 1080 by 1920 pixels at 440 dpi gives about 2.45 by 4.36 inches, a diagonal near
		// 5.0, so Phone.
		DeviceType = DeviceDiagonalSizeInInches() > 6.5f ? DeviceType.Tablet : DeviceType.Phone;
		_currSettings = DeviceType == DeviceType.Phone ? Phone : Tablet;
	}
	
	public void ApplyMapSettings(GridLayoutGroup grid, int level)
	{
		// Turned back on here because a minion drag disables the layout group.
		grid.enabled = true;
		grid.cellSize = new Vector2(_currSettings.CellSize[level].x, _currSettings.CellSize[level].y);
		grid.padding.left = _currSettings.PaddingLeft[level];
		grid.padding.top = _currSettings.PaddingTop[level];
		grid.spacing = new Vector2(_currSettings.Spacing[level].x, _currSettings.Spacing[level].y);
		grid.constraintCount = _currSettings.ConstraightCount[level];
	}

	public float GetCrateScale(int level)
	{
		return _currSettings.CrateScale[level];
	}

	public float GetMinionScale(int level)
	{
		return _currSettings.MinionScale[level];
	}

	public static float DeviceDiagonalSizeInInches() {
    	float screenWidth = Screen.width / Screen.dpi;
    	float screenHeight = Screen.height / Screen.dpi;
    	float diagonalInches = Mathf.Sqrt(Mathf.Pow(screenWidth, 2) + Mathf.Pow(screenHeight, 2));
    	return diagonalInches;
	}
	
	public float GetMinionScale()
	{
		return _currSettings.MinionScale[LevelSystem.Instance.CurrentLevel];
	}
}
