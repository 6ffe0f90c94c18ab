using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// IBinding bundle resource.
/// ProgressPopup가 ResourceManager에 의존하지 않도록 인터페이스 분리
/// </summary>
public interface IBindingBundleResource {
	void SetBundleResource(Dictionary<string, AssetBundle> bundles);
}
