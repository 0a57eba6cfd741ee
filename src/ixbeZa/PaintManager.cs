namespace ixbeZa
{
	/// <summary>
	/// Holds the scene's MobilePaint, which sets itself here when it wakes.
	/// </summary>
	public class PaintManager
	{
		public static MobilePaint mobilePaint;
	}
}
