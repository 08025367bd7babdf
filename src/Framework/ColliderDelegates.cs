/*
 * Delegate types for callbacks that receive a Unity 2D collider or 2D collision.
 */
using UnityEngine;

namespace Framework
{
    public delegate void DelegateCollider2D(Collider2D c);

    public delegate void DelegateCollision2D(Collision2D c);
}
