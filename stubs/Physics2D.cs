// Stand-in for Unity's 2D physics (UnityEngine): not Unity. Bodies move by their velocity each step,
// with no gravity; every collider is a circle, and two that start to overlap send OnTriggerEnter2D.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public struct LayerMask
{
    public int value;

    public static implicit operator LayerMask(int value) => new LayerMask { value = value };
}

public class Rigidbody2D : Component
{
    public Vector2 velocity;
}

public class Collider2D : Component
{
    public float radius = 0.5f;

    internal bool Touches(Vector3 point, float pointRadius) => Vector3.Distance(transform.position, point) <= radius + pointRadius;
}

public static class Physics2D
{
    static readonly HashSet<(Collider2D, Collider2D)> touching = new();

    public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, LayerMask layerMask) => Engine.Live<Collider2D>().Where(c => (layerMask.value & 1 << c.gameObject.layer) != 0 && c.Touches(point, radius)).ToArray();

    internal static void Step()
    {
        foreach (var body in Engine.Live<Rigidbody2D>())
        {
            body.transform.position += (Vector3)body.velocity * Time.deltaTime;
        }
        var colliders = Engine.Live<Collider2D>();
        foreach (var a in colliders)
        {
            foreach (var b in colliders.SkipWhile(c => c != a).Skip(1))
            {
                if (!a.Touches(b.transform.position, b.radius))
                {
                    touching.Remove((a, b));
                }
                else if (touching.Add((a, b)))
                {
                    // Every newly overlapping pair gets OnTriggerEnter2D here, while Unity sends
                    // it only when one collider is a trigger and one has a Rigidbody2D.
                    a.gameObject.SendMessage("OnTriggerEnter2D", b);
                    b.gameObject.SendMessage("OnTriggerEnter2D", a);
                }
            }
        }
    }
}
