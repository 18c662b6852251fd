/*
 * BaseControls with nothing added, driven only by its public input fields.
 */
using UnityEngine;

public class DefaultControls : BaseControls {
}
