/*
 * Base for report views: four empty virtual hooks that subclasses such as AverageView override.
 */
using UnityEngine;

public class ReportViewSystem : ReportPageComponent {
	
	public virtual void ShowView() {}
	public virtual void ResetView() {}
	public virtual void RefreshView() {}
	public virtual void CloseView() {}
}
