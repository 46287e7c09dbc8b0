// Stand-in for the touch-gesture package: the gesture events the game listens to. The example's
// touch screen raises them while the screen is held.
public class Tap
{
}

public class ChargedInfo
{
}

#pragma warning disable 67 // no command of the example taps
public class Gesture
{
	public delegate void MultiTapHandler(Tap tap);
	public delegate void ChargeHandler(ChargedInfo cInfo);

	public static event MultiTapHandler onMultiTapE;
	public static event ChargeHandler onChargingE;
	public static event ChargeHandler onChargeEndE;

	/// <summary>One frame of a held touch.</summary>
	public static void Charging(ChargedInfo info) {
		if (onChargingE != null) onChargingE(info);
	}

	/// <summary>The held touch is let go.</summary>
	public static void ChargeEnd(ChargedInfo info) {
		if (onChargeEndE != null) onChargeEndE(info);
	}
}
