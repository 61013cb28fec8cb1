/*
 * Holds the segments of one traceable shape and links them to the PointBehaviour. init binds the
 * form and points it at the start segment, restartForm rewinds it after a mistake, and finishForm
 * resets and hides it, then reports back so the next form can be chosen.
 */
using System.Collections.Generic;
using UnityEngine;

public class Sportgym_Form : MonoBehaviour
{
	public SportGym_LineSegment startPoint, endPoint;
	PointBehaviour bandBase;

	List<SportGym_LineSegment> allLineSegments = new List<SportGym_LineSegment>();

	public void init(PointBehaviour _base)
	{
		bandBase = _base;
		bandBase.setNextLineSegment(startPoint);
		startForm();
	}

	public void startForm()
	{
		gameObject.SetActive(true);
		restartForm();
	}

	public void addLineSegment(SportGym_LineSegment segment)
	{
		allLineSegments.Add(segment);
	}

	public void restartForm()
	{
		bandBase.setNextLineSegment(startPoint);
		foreach (SportGym_LineSegment segment in allLineSegments)
		{
			segment.restartLineSegment();
		}
	}

	void resetForm()
	{
		foreach (SportGym_LineSegment segment in allLineSegments)
		{
			segment.resetLineSegment();
		}
	}

	public void finishForm()
	{
		// Deactivating before bandBase.finishForm lets init activate the next form again, even
		// when it is this same one.
		resetForm();
		setFormInactive();
		bandBase.finishForm();
	}

	public void setFormInactive()
	{
		gameObject.SetActive(false);
	}

}
