using UnityEngine;

/// <summary>
/// Builds the model that a CRoleModel shows for its data, under the given parent.
/// </summary>
public delegate CModelBase BuildRoleModel(GameObject parent, object data);
