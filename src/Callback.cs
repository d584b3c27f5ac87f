/// <summary>
/// Generic delegate that takes one argument and returns nothing.
/// </summary>
public delegate void Callback<T>( T arg1);
