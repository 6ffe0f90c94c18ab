using System;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Game info singleton.\n
/// 게임 정보 저장 싱글톤(Singleton) 이다.
/// </summary>
[Serializable]
public class GameInfoSingleton
{
	[NonSerialized]	
	private static GameInfoSingleton instance;
    UnityScript.Lang.Array cols;
	int count;

	/// <summary>
	/// Initializes a new instance of the <see cref="GameInfoSingleton"/> class.\n
	/// 초기화 한다.
	/// </summary>
	private GameInfoSingleton ()
	{
        cols = new UnityScript.Lang.Array();
	}

	/// <summary>
	/// Gets the instance.
	/// </summary>
	/// <returns>
	/// The GameInfoSingleton instance.\n
	/// 싱글톤(Singleton) 인스턴스를 반환한다.
	/// </returns>
	public static GameInfoSingleton GetInstance()
	{
        if (instance == null)
        {
            instance = new GameInfoSingleton();
        }
        return instance;
	}

    /// <summary>
    /// Gets the colliders.\n
    /// </summary>
    /// <returns>
    /// The array.\n
    /// 배열의 관리하는 충돌체를 반환한다.
    /// </returns>
    public virtual UnityScript.Lang.Array GetColliders()
    {
        return cols;
    }

    /// <summary>
    /// Sets the colliders.
    /// </summary>
    /// <param name='col'>
    /// Col.
    /// </param>
    public virtual void SetColliders(GameObject col)
    {
        this.cols.Add(col);
    }
	
	/// <summary>
	/// Quit the game.\n
	/// 게임 종료 한다.
	/// </summary>
	public virtual void QuitGamePlay()
	{
		instance = null;
	}
	
    /// <summary>
    /// Sets the count.
    /// </summary>
    /// <param name='curCount'>
    /// Current count.
    /// </param>
	public virtual void SetCount(int curCount)
	{
        this.count = curCount;
	}
	
    /// <summary>
    /// Gets the count.
    /// </summary>
    /// <returns>
    /// The count.
    /// </returns>
	public virtual int GetCount()
	{
		return count;
	}
}
