public enum GIZMO_MODE { TRANSLATE, ROTATE, SCALE }

/// <summary>
/// NONE comes first, so a default GIZMO_AXIS value means no axis.
/// </summary>
public enum GIZMO_AXIS { NONE, X, Y, Z, XY, XZ, YZ }

public enum AXIS_STATE { NORMAL, HOVER, DRAG }
