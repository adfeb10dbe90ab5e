// Replacement for the TestFlight SDK service: prints each checkpoint.
using UnityEngine;

public static class TestFlightSDK
{
	public static void PassCheckpoint(string checkpoint) { Host.Print("Checkpoint: " + checkpoint); }
}
