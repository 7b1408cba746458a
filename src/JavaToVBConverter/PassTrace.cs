/// <summary>The names the stage 2 passes use for ConversionLog's tracing.</summary>
internal static class PassTrace
{
	public static bool Enabled => ConversionLog.TrackLastLines || ConversionLog.TrackConversionProcess;

	public static void LogLine(string line, string function, string fileName, bool nested) => ConversionLog.RecordLine(line, function, fileName, nested);

	public static void LogTime(string fileName, int elapsedMilliseconds, string function) => ConversionLog.RecordProcess(fileName, elapsedMilliseconds, function);
}
