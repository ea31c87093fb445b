/// <summary>
/// Generic one-argument delegate returning U, declared outside any namespace.
/// </summary>
public delegate U Func<T, U>(T arg);
