// Stand-in for the Kamcord SDK (video frame capture): it counts the frames it is asked to capture.
public static class Kamcord
{
	public static int FramesCaptured;

	public static void CaptureFrame() { FramesCaptured++; }
}
