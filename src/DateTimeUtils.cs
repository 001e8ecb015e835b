using System;

public class DateTimeUtils {

	/// <summary>
	/// The Unix time now, in seconds when isSecond is true, else in milliseconds.
	/// </summary>
	public static long GetTimeStamp(bool isSecond) {
		long milliseconds = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
		return isSecond ? milliseconds / 1000 : milliseconds;
	}

	/// <summary>
	/// "HH:MM:SS"; for example 3725 gives "01:02:05". Hours are not wrapped, so 360000 gives
	/// "100:00:00".
	/// </summary>
	public static string GetSecondString(int second) {
		return string.Format("{0:D2}:{1:D2}:{2:D2}", second / 3600, second % 3600 / 60, second % 60);
	}
}
