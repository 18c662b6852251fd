using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.CompilerServices;

/// <summary>
/// An extension class with helper methods for Unity.
/// </summary>
public static class AMExtensions
{
    /// <summary>
    /// Searches for a transform in the children of the current transform, either on a shallow level (no children of children) or deeply.
    /// </summary>
    /// <returns>The transform found.</returns>
    /// <param name="transform">The parent.</param>
    /// <param name="name">The name of the child to find.</param>
    /// <param name="searchMode">Either to search deeply or not.</param>
    public static Transform FindInChildren(this Transform transform, string name, SearchMode searchMode)
    {
        // The transform itself is not checked. With Deep, each child's subtree is searched before
        // the next sibling, so a grandchild under an earlier child wins over a later direct child.
        foreach (Transform item in transform)
        {
            if (item.name == name) return item;
            else
            {
                if (searchMode == SearchMode.Deep)
                {
                    Transform found = item.FindInChildren(name, searchMode);
                    if (found != null) return found;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Searches for a parent of a transform with a certain name.
    /// </summary>
    /// <returns>The transform found.</returns>
    /// <param name="transform">The child.</param>
    /// <param name="name">The name of the parent to find.</param>
    /// <param name="searchMode">Unused.</param>
    public static Transform FindInParent(this Transform transform, string name, SearchMode searchMode)
    {
        // Checks the direct parent only. searchMode has no effect.
        if (transform.parent != null && transform.parent.name == name) return transform.parent;
        return null;
    }

    /// <summary>
    /// Searches for a transform in the children of the current transform, either on a shallow level (no children of children) or deeply.
    /// </summary>
    /// <returns>The transform found.</returns>
    /// <param name="gameObject">The parent.</param>
    /// <param name="name">The name of the child to find.</param>
    /// <param name="searchMode">Either to search deeply or not.</param>
    public static Transform FindInChildren(this GameObject gameObject, string name, SearchMode searchMode)
    {
        return gameObject.transform.FindInChildren(name, searchMode);
    }

    /// <summary>
    /// Searches for components of type T in the children and the parent of the current transform,
    /// either deeply or not.
    /// </summary>
    /// <returns>List containing the components found.</returns>
    /// <param name="component">Component.</param>
    /// <param name="searchMode">Either deeply or not.</param>
    /// <typeparam name="T">Any type derived from Component.</typeparam>
    public static List<T> FindComponents<T>(this Component component, SearchMode searchMode) where T : Component
    {
        List<T> foundComponents = new List<T>();

        // Components on this object come first, then, with Deep, those of descendants in
        // depth-first order.
        foundComponents.AddRange(component.GetComponents<T>());

        if (searchMode == SearchMode.Deep)
        {
            foreach (Transform item in component.transform)
                foundComponents.AddRange(FindComponents<T>(item, searchMode));
        }

        return foundComponents;
    }

    /// <summary>
    /// Searches for components of type T in the children and the parent of the current game object, 
    /// either deeply or not.
    /// </summary>
    /// <returns>List containing the components found.</returns>
    /// <param name="gameObject">Game object.</param>
    /// <param name="searchMode">Either deeply or not.</param>
    /// <typeparam name="T">Any type derived from Component.</typeparam>
    public static List<T> FindComponents<T>(this GameObject gameObject, SearchMode searchMode) where T : Component
    {
        List<T> foundComponents = new List<T>();

        foundComponents.AddRange(gameObject.GetComponents<T>());

        if (searchMode == SearchMode.Deep)
        {
            foreach (Transform item in gameObject.transform)
                foundComponents.AddRange(FindComponents<T>(item, searchMode));
        }

        return foundComponents;
    }

    /// <summary>
    /// Searches for a component of type T in the children of the current game object,
    /// either deeply or not.
    /// </summary>
    /// <returns>The component found.</returns>
    /// <param name="gameObject">Game object.</param>
    /// <param name="searchMode">Either deeply or not.</param>
    /// <typeparam name="T">Any type derived from Component.</typeparam>
    public static T FindComponentInChildren<T>(this GameObject gameObject, SearchMode searchMode) where T : Component
    {
        // The object itself is checked first. Children are searched only when it has no match and
        // the mode is Deep.
        T component = gameObject.GetComponent<T>();

        if (component == null && searchMode == SearchMode.Deep)
        {
            foreach (Transform item in gameObject.transform)
            {
                component = item.FindComponentInChildren<T>(searchMode);
                // Unity's bool conversion is used here, so a destroyed component counts as
                // missing.
                if (component) return component;
            }
        }

        return component;
    }

    /// <summary>
    /// Searches for a component of type T in the children of the current component,
    /// either deeply or not.
    /// </summary>
    /// <returns>The component found.</returns>
    /// <param name="component">Component.</param>
    /// <param name="searchMode">Either deeply or not.</param>
    /// <typeparam name="T">Any type derived from Component.</typeparam>
    public static T FindComponentInChildren<T>(this Component component, SearchMode searchMode) where T : Component
    {
        T foundComponent = component.GetComponent<T>();

        if (foundComponent == null && searchMode == SearchMode.Deep)
        {
            foreach (Transform item in component.transform)
            {
                foundComponent = item.FindComponentInChildren<T>(searchMode);
                if (foundComponent) return foundComponent;
            }
        }

        return foundComponent;
    }

    /// <summary>
    /// Searches for a component of type T in the parent(s) of the current component.
    /// </summary>
    /// <returns>The component in parents.</returns>
    /// <param name="component">Component.</param>
    /// <typeparam name="T">Any type derived from Component.</typeparam>
    public static T FindComponentInParents<T>(this Component component) where T : Component
    {
        // Starts at this object and walks up to the root, returning the nearest match.
        Transform current = component.transform;

        while (current != null)
        {
            T foundComponent = current.GetComponent<T>();

            if (foundComponent != null)
                return foundComponent;

            current = current.parent;
        }

        return null;
    }

    /// <summary>
    /// Instantiate the specified objectPrefab.
    /// </summary>
    /// <param name="component">Component (unused).</param>
    /// <param name="objectPrefab">Object prefab.</param>
    /// <typeparam name="T">Any type derived from Unity Object</typeparam>
    public static T Instantiate<T>(this UnityEngine.Object component, T objectPrefab) where T : UnityEngine.Object
    {
        // The extended object is ignored. Only objectPrefab is cloned.
        return UnityEngine.Object.Instantiate(objectPrefab) as T;
    }

    /// <summary>
    /// Searches for components of type T in the parent(s) of the current component.
    /// </summary>
    /// <returns>The components list in parents.</returns>
    /// <param name="component">Component.</param>
    /// <typeparam name="T">Any type derived from Component.</typeparam>
    public static List<T> FindComponentsInParents<T>(this Component component) where T : Component
    {
        // The list runs from the nearest match to the root.
        List<T> foundComponents = new List<T>();

        Transform current = component.transform;

        while (current != null)
        {
            T foundComponent = current.GetComponent<T>();
            if (foundComponent != null) foundComponents.Add(foundComponent);
            current = current.parent;
        }

        return foundComponents;
    }

    /// <summary>
    /// Toggles all colliders of a game object. With the option to do that deeply including all children.
    /// </summary>
    /// <param name="gameObject"></param>
    /// <param name="enabled"></param>
    /// <param name="searchMode"></param>
    public static void ToggleAllCollisions(this GameObject gameObject, bool enabled, SearchMode searchMode = SearchMode.Shallow)
    {
        var colliders = gameObject.transform.FindComponents<Collider>(searchMode);
            
        foreach (var item in colliders)
        {
            item.enabled = enabled;
        }
    }

    /// <summary>
    /// Toggles all renderers of a game object. With the option to do that deeply including all children.
    /// </summary>
    /// <param name="gameObject"></param>
    /// <param name="enabled"></param>
    /// <param name="searchMode"></param>
    public static void ToggleAllRenderers(this GameObject gameObject, bool enabled, SearchMode searchMode = SearchMode.Shallow)
    {
        var renderers = gameObject.transform.FindComponents<Renderer>(searchMode);
            
        foreach (var item in renderers)
        {
            item.enabled = enabled;
        }
    }

    /// <summary>
    /// Sets the layer of a game object and of all its children.
    /// </summary>
    public static void SetLayerRecursively(this GameObject gameObject, int layer)
    {
        gameObject.layer = layer;

        foreach (Transform item in gameObject.transform)
        {
            SetLayerRecursively(item.gameObject, layer);
        }
    }
        
    /// <summary>
    /// Bit i is set when layer collides with layer i in the physics collision matrix. A layer of -1
    /// means the object's own layer.
    /// </summary>
    public static int GetCollisionMask(this GameObject gameObject, int layer = -1)
    {
        if (layer == -1)
            layer = gameObject.layer;

        int collisionMask = 0;

        for (int i = 0; i < 32; i++)
        {
            // Setting bit 31 makes the mask negative. If only layer 2 is ignored, the mask is ~4,
            // which is -5.
            collisionMask |= (Physics.GetIgnoreLayerCollision(layer, i) ? 0 : 1) << i;
        }

        return collisionMask;
    }

    public static Color WithAlpha(this Color color, float alpha)
    {
        return new Color(color.r, color.g, color.b, alpha);
    }

    public static Color Blend(this Color a, Color b, float weight = 0.5f, bool mixAlpha = true)
    {
        // Alpha is saved before the lerp so that mixAlpha false keeps a's alpha. At weight 0.5,
        // alphas 1 and 0 give 0.5 only when mixAlpha is true.
        float alpha = a.a;
        a = Color.Lerp(a, b, weight);

        if (!mixAlpha) a.a = alpha;

        return a;
    }

    /// <summary>
    /// Retrieves if the current enum value has all the flags of a passed value.
    /// </summary>
    /// <returns><c>true</c> if this instance has flag the specified variable value; otherwise, <c>false</c>.</returns>
    /// <param name="variable">Variable.</param>
    /// <param name="value">Value.</param>
    public static bool HasFlag(this Enum variable, Enum value)
    {
        if (variable == null)
            return false;

        if (value == null)
            throw new ArgumentNullException("value");

        // value must be a defined member of variable's enum type. A combination that is not
        // declared as its own member throws.
        if (!Enum.IsDefined(variable.GetType(), value))
        {
            throw new ArgumentException(
                string.Format(
                    "Enumeration type mismatch.  The flag is of type '{0}', was expecting '{1}'.",
                    value.GetType(), variable.GetType()));
        }

        ulong flagBits = Convert.ToUInt64(value);
        // Every bit of value must be set. With variable A|B, A gives true, and a member whose
        // value is 0 always gives true.
        return ((Convert.ToUInt64(variable) & flagBits) == flagBits);
    }
        
    /// <summary>
    /// Each slot i swaps with a random slot in [i, Count). The int Range excludes its maximum, so
    /// every permutation is equally likely.
    /// </summary>
    public static void Shuffle<T>(this IList<T> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            var item = list[i];
            var pos = UnityEngine.Random.Range(i, list.Count);

            list[i] = list[pos];
            list[pos] = item;
        }
    }

    /// <summary>
    /// Appends count references to the same item. A count of 0 or less adds nothing.
    /// </summary>
    public static IList<T> Fill<T>(this IList<T> list, T item, int count)
    {
        for (int i = 0; i < count; i++)
        {
            list.Add(item);
        }

        return list;
    }

    public static T GetLast<T>(this IList<T> list)
    {
        // Throws on an empty list.
        return list[list.Count - 1];
    }

    public static T GetFirst<T>(this IList<T> list)
    {
        return list[0];
    }

    public static T GetRandom<T>(this IList<T> list)
    {
        // The int Range excludes Count, so the index is 0..Count-1. An empty list throws.
        var index = UnityEngine.Random.Range(0, list.Count);
        return list[index];
    }

    public static T NextWrapped<T>(this IList<T> list, int index)
    {
        // Only the last index wraps: with Count 4, index 3 gives element 0. Any other index just
        // adds one.
        int nextIndex = (index == list.Count - 1) ? 0 : index + 1;
        return list[nextIndex];
    }

    public static T NextWrapped<T>(this IList<T> list, int index, out int nextIndex)
    {
        nextIndex = (index == list.Count - 1) ? 0 : index + 1;
        return list[nextIndex];
    }

    public static T PrevWrapped<T>(this IList<T> list, int index)
    {
        // Index 0 wraps to the last element: with Count 4 it gives element 3.
        int prevIndex = (index == 0) ? list.Count - 1 : index - 1;
        return list[prevIndex];
    }

    public static T PrevWrapped<T>(this IList<T> list, int index, out int prevIndex)
    {
        prevIndex = (index == 0) ? list.Count - 1 : index - 1;
        return list[prevIndex];
    }
        
    public static float PercentageOf(this int number, int value)
    {
        // The cast avoids integer division: 1 of 4 gives 0.25, not 0.
        return (float)number / value;
    }

    /// <summary>
    /// Calculates what the percentage (between 0 and 1) one number in a range between 0 and value.
    /// </summary>
    /// <returns>The percentage of.</returns>
    /// <param name="number">Number.</param>
    /// <param name="value">Value.</param>
    public static float PercentageOf(this int number, float value)
    {
        return number / value;
    }

    /// <summary>
    /// Calculates what the percentage (between 0 and 1) one number in a range between 0 and value.
    /// </summary>
    /// <returns>The percentage of.</returns>
    /// <param name="number">Number.</param>
    /// <param name="value">Value.</param>
    public static float PercentageOf(this float number, float value)
    {
        return number / value;
    }

    public static Vector3 MirrorX(this Vector3 vector)
    {
        return new Vector3(-vector.x, vector.y, vector.z);
    }

    public static Vector3 MirrorY(this Vector3 vector)
    {
        return new Vector3(vector.x, -vector.y, vector.z);
    }

    public static Vector3 MirrorZ(this Vector3 vector)
    {
        return new Vector3(vector.x, vector.y, -vector.z);
    }

    /// <summary>
    /// Returns angle between two vectors as float.
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <returns></returns>
    public static float AngleTo(this Vector3 a, Vector3 b)
    {
        // Equal vectors return 0 directly. The result is in radians, and it is the angle only for
        // unit-length inputs, because Acos is applied to the raw dot product.
        if (a == b) return 0;
        return Mathf.Acos(Vector3.Dot(a, b));
    }

    /// <summary>
    /// Returns signed angle between two vectors as float.
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <returns></returns>
    public static float SignedAngleTo(this Vector3 a, Vector3 b, Vector3 normal)
    {
        float unsignedAngle = AngleTo(a, b);
        Vector3 cross = Vector3.Cross(a, b);

        // Negative when cross(a, b) points away from normal.
        return Vector3.Dot(cross, normal) < 0 ? -unsignedAngle : unsignedAngle;
    }

    public static Vector3 Rotate(this Vector3 vector, float angle, Vector3 axis)
    {
        return Quaternion.AngleAxis(angle, axis) * vector;
    }

    public static Vector3 Pitch(this Vector3 vector, float angle)
    {
        return vector.Rotate(angle, Vector3.right);
    }

    public static Vector3 Roll(this Vector3 vector, float angle)
    {
        return vector.Rotate(angle, Vector3.forward);
    }

    public static Vector3 Yaw(this Vector3 vector, float angle)
    {
        return vector.Rotate(angle, Vector3.up);
    }

    /// <summary>
    /// Tilt a vector by 90 degrees in a pitch direction.
    /// </summary>
    /// <param name="vector"></param>
    /// <returns></returns>
    public static Vector3 PitchUp90(this Vector3 vector)
    {
        // (x, y, z) becomes (x, z, -y), so up (0,1,0) becomes (0,0,-1).
        return new Vector3(vector.x, vector.z, -vector.y);
    }

    /// <summary>
    /// Tilt a vector by 90 degrees in a pitch direction.
    /// </summary>
    /// <param name="vector"></param>
    /// <returns></returns>
    public static Vector3 PitchDown90(this Vector3 vector)
    {
        return new Vector3(vector.x, -vector.z, vector.y);
    }

    /// <summary>
    /// Tilt a vector by 90 degrees in a roll direction.
    /// </summary>
    /// <param name="vector"></param>
    /// <returns></returns>
    public static Vector3 RollLeft90(this Vector3 vector)
    {
        // (x, y, z) becomes (-y, x, z), so right (1,0,0) becomes (0,1,0).
        return new Vector3(-vector.y, vector.x, vector.z);
    }

    /// <summary>
    /// Tilt a vector by 90 degrees in a roll direction.
    /// </summary>
    /// <param name="vector"></param>
    /// <returns></returns>
    public static Vector3 RollRight90(this Vector3 vector)
    {
        return new Vector3(vector.y, -vector.x, vector.z);
    }

    /// <summary>
    /// Tilt a vector by 90 degrees in a yaw direction.
    /// </summary>
    /// <param name="vector"></param>
    /// <returns></returns>
    public static Vector3 YawLeft90(this Vector3 vector)
    {
        // (x, y, z) becomes (-z, y, x), so forward (0,0,1) becomes (-1,0,0).
        return new Vector3(-vector.z, vector.y, vector.x);
    }

    /// <summary>
    /// Tilt a vector by 90 degrees in a yaw direction.
    /// </summary>
    /// <param name="vector"></param>
    /// <returns></returns>
    public static Vector3 YawRight90(this Vector3 vector)
    {
        return new Vector3(vector.z, vector.y, -vector.x);
    }

    public static Vector3 RotateAroundPoint(this Vector3 vector, Vector3 pivot, Quaternion angle)
    {
        return angle * (vector - pivot) + pivot;
    }

    public static Vector3 RotateAroundPoint(this Vector3 vector, Vector3 pivot, float angle, Vector3 axis)
    {
        // axis * angle is used as Euler degrees. That equals a rotation about axis only when axis
        // is a single world axis such as Vector3.up.
        return Quaternion.Euler(axis * angle) * (vector - pivot) + pivot;
    }

    public static Vector2 Swap(this Vector2 vector)
    {
        return new Vector2(vector.y, vector.x);
    }

    public static Vector2 MirrorX(this Vector2 vector)
    {
        return new Vector2(-vector.x, vector.y);
    }

    public static Vector2 MirrorY(this Vector2 vector)
    {
        return new Vector2(vector.x, -vector.y);
    }

    public static Vector2 Clamp01(this Vector2 vector)
    {
        // Vector2 is a struct, so the caller's value is unchanged.
        vector.x = Mathf.Clamp01(vector.x);
        vector.y = Mathf.Clamp01(vector.y);

        return vector;
    }

    public static Vector2 Clamp(this Vector2 vector, Vector2 min, Vector2 max)
    {
        vector.x = Mathf.Clamp(vector.x, min.x, max.x);
        vector.y = Mathf.Clamp(vector.y, min.y, max.y);

        return vector;
    }

    public static float Length(this Quaternion q)
    {
        return Mathf.Sqrt(q.w * q.w + q.x * q.x + q.y * q.y + q.z * q.z);
    }

    public static Quaternion Normalize(this Quaternion q)
    {
        // A zero quaternion has length 0 and gives NaN components.
        var length = q.Length();
        return new Quaternion(q.x / length, q.y / length, q.z / length, q.w / length);
    }

    public static Mesh Copy(this Mesh source)
    {
        Mesh copy = new Mesh();
        // Vertices must be assigned before triangles, because Unity checks triangle indices
        // against the vertex count.
        copy.vertices = source.vertices;
        copy.colors = source.colors;
        copy.uv = source.uv;
        copy.uv1 = source.uv1;
        copy.uv2 = source.uv2;
        copy.normals = source.normals;
        copy.tangents = source.tangents;
        copy.triangles = source.triangles;
        copy.RecalculateBounds();

        return copy;
    }

    public enum SearchMode
    {
        Shallow,
        Deep
    }
}
