/// <summary>
/// Names three rotation fallback choices, numbered explicitly from 0 to 2.
/// </summary>
public enum RotationFallbackType {
	RotationQuaternion = 0,
	OrientationAndAcceleration = 1,
	MagneticField = 2,
}
