// Stand-in for the engine's trigger events: once a frame, a box collider with a Rigidbody on its object
// and another box collider, one of them a trigger, whose world bounds have come to overlap since the last
// frame each get OnTriggerEnter with the other's collider. No other contact is simulated.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	internal static class Triggers
	{
		static HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();

		internal static void Run()
		{
			List<BoxCollider> boxes = Engine.LiveObjects().Where(g => g.activeInHierarchy)
				.SelectMany(g => g.components.OfType<BoxCollider>()).Where(c => c.enabled && !c.destroyed).ToList();
			HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
			foreach (BoxCollider a in boxes.Where(c => c.GetComponent<Rigidbody>() != null))
				foreach (BoxCollider b in boxes)
				{
					if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger) || !Bounds(a).Overlaps(Bounds(b))) continue;
					KeyValuePair<Collider, Collider> pair = new KeyValuePair<Collider, Collider>(a, b);
					now.Add(pair);
					if (touching.Contains(pair) || touching.Contains(new KeyValuePair<Collider, Collider>(b, a))) continue;
					Engine.Deliver(a.gameObject, "OnTriggerEnter", b);
					if (!b.destroyed) Engine.Deliver(b.gameObject, "OnTriggerEnter", a);
				}
			touching = now;
		}

		struct Box
		{
			public Vector3 min, max;
			public bool Overlaps(Box o) { return min.x <= o.max.x && max.x >= o.min.x && min.y <= o.max.y && max.y >= o.min.y && min.z <= o.max.z && max.z >= o.min.z; }
		}

		// The world bounds of the box's eight corners.
		static Box Bounds(BoxCollider c)
		{
			Box b = new Box { min = Vector3.one * float.MaxValue, max = Vector3.one * float.MinValue };
			for (int i = 0; i < 8; i++)
			{
				Vector3 corner = c.center + Vector3.Scale(c.size / 2, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
				Vector3 w = c.transform.TransformPoint(corner);
				b.min = Vector3.Min(b.min, w);
				b.max = Vector3.Max(b.max, w);
			}
			return b;
		}
	}
}
