/// <summary>
/// Callback仮定義.
/// </summary>
public delegate void Callback();

/// <summary>
/// Callback仮定義(引数あり).
/// </summary>
public delegate void Callback<T>(T arg1);

/// <summary>
/// Callback仮定義(引数あり).
/// </summary>
public delegate void Callback<T, U>(T arg1, U arg2);

/// <summary>
/// Callback仮定義(引数あり).
/// </summary>
public delegate void Callback<T, U, V>(T arg1, U arg2, V arg3);
