using UnityEngine;

/// <summary>
/// Forwards charge gestures to the CarMover on the same object; subscribing in OnEnable and
/// unsubscribing in OnDisable stops the static events from calling a disabled controller.
/// </summary>
public class VehicleController : MonoBehaviour {

	void OnEnable()
	{
		Gesture.onMultiTapE += OnTap;
		
		Gesture.onChargingE += OnCharging;
		Gesture.onChargeEndE += OnChargeEnd;
	}
	
	
	void OnDisable()
	{
		Gesture.onMultiTapE -= OnTap;
		
		Gesture.onChargingE -= OnCharging;
		Gesture.onChargeEndE -= OnChargeEnd;
	}
	
	void OnTap(Tap tap)
	{
	}
	
	void OnCharging(ChargedInfo cInfo)
	{
		GetComponent<CarMover>().ChargeSpeedUp();
	}
	
	void OnChargeEnd(ChargedInfo cInfo)
	{
		GetComponent<CarMover>().ChargeSpeedUpFinish();
	}
}
