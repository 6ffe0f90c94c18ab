/// <summary>
/// Basic scene controller class.
/// 애플리케이션 단위 씬에 대한 기본 인터페이스 클래스
/// </summary>
internal interface SceneControllerInterface {
	/// <summary>
	/// Shows the scene.
	/// </summary>	
	void ShowScene();

	/// <summary>
	/// Moves the back scene.
	/// </summary>	
	void MoveBackScene();
	
	/// <summary>
	/// Hides the scene.
	/// </summary>	
	void HideScene();
	
	/// <summary>
	/// Completes the show scene.
	/// ShowScene 완료 콜백
	/// </summary>
	void CompleteShowScene();
	
	/// <summary>
	/// Completes the move back scene callback.
	/// CompleteMoveBack 완료 콜백
	/// </summary>
	void CompleteMoveBackSceneCallback();
	
	/// <summary>
	/// Completes the hide scene callback.
	/// CompleteHideScene 완료 콜백
	/// </summary>
	void CompleteHideSceneCallback();
}
