/*
 * Abstract base for web API calls: it keeps a WWW request and a number for subclasses, which
 * implement Execute.
 */
using UnityEngine;

/// <summary>
/// 이부분은 여기하나만 뺼수있도록 인터페이스로 구현...
/// Web api 클레스 뿌리.....
/// </summary>
public abstract class WebApiInterface
{
	protected WWW www;
	protected int checkNum;

	/// <summary>
	/// Executes the proccess.-> real Interface
	/// </summary>
	public abstract void Execute();

	public WebApiInterface(WWW mWww, int mNum)
	{
		www = mWww;
		checkNum = mNum;
	}
	
	
}
