/*
 * @interface	RALNERELPromotion
 */
public interface RALNERELPromotion
{
	/// <summary>
	/// Open and Close take no arguments and return nothing, so any state stays with the
	/// implementer.
	/// </summary>
	void Open();

	void Close();
}
