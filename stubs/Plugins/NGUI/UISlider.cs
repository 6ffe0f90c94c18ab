// Stand-in for the NGUI slider (not the original): a progress bar whose value the user sets.
public class UISlider : UIProgressBar
{
}
