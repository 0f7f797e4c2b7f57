/*
 * On Awake, places frequency times items.Length copies of the item prefabs at even parameter steps
 * along spline, cycling through items in order, and parents them to this object.
 */
using UnityEngine;

public class SplineDecorator : MonoBehaviour {

	public BezierSpline spline;

	public int frequency;
	
	public bool lookForward;

    public Transform [] items;

	void Awake () {
        if (frequency <= 0 || items == null || items.Length == 0) {
			return;
		}
		float step = frequency * items.Length;
		if (spline.Loop || step == 1f) {
			// A looping spline divides by the count so the last copy does not land on the start;
			// an open one divides by count minus one so the last copy reaches t 1.
			step = 1f / step;
		}
		else {
			step = 1f / (step - 1f);
		}
        int copyIndex = 0;
        for (int i = 0; i < frequency; i++)
        {
            for (int j = 0; j < items.Length; j++)
            {
                // copyIndex runs across all copies, so with two items the parameter goes item0,
                // item1, item0, item1 at 0, step, 2*step and so on.
                Transform item = Instantiate(items[j]);
                Vector3 position = spline.GetPoint(copyIndex * step);
                item.transform.localPosition = position;
                if (lookForward)
                {
                    item.transform.LookAt(position + spline.GetDirection(copyIndex * step));
                }
                item.transform.parent = transform;
                copyIndex++;
            }
        }
	}
}
