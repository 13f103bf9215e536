/*
 * Holds inspector-assigned lists of star RectTransforms and their destination RectTransforms.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class NewFusion : MonoBehaviour
{

	public List<RectTransform> starDestinationsLst;

	public List<RectTransform> starsLst;

	public void Play()
	{
	}
}
