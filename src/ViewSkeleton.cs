/*
 * Draws editor gizmos for a transform hierarchy: a green cube on the root, and a blue cube on
 * every descendant with a line to its parent.
 */
using UnityEngine;

public class ViewSkeleton : MonoBehaviour {

	public Transform rootNode;
	public Transform[] childNodes;
	
	private void OnDrawGizmos()
	{
		if (rootNode != null)
		{
			if (childNodes == null || childNodes.Length == 0)
			{
				// The list is filled lazily and only when it is empty, so later changes to the
				// hierarchy are picked up only by calling PopulateChildren again.
				PopulateChildren();
			}
			foreach (Transform node in childNodes)
			{
				if (node == rootNode)
				{
					Gizmos.color = Color.green;
					Gizmos.DrawCube(node.position, new Vector3(0.5f, 0.5f, 0.5f));
				}
				else
				{
					Gizmos.color = Color.blue;
					Gizmos.DrawLine(node.position, node.parent.position);
					Gizmos.DrawCube(node.position, new Vector3(0.5f, 0.5f, 0.5f));
				}
			}
		}
	}
	
	public void PopulateChildren()
	{
		childNodes = rootNode.GetComponentsInChildren<Transform>();
	}

}
