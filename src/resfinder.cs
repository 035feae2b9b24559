/// <summary>
/// Finds the toolbox bitmap: outside any namespace, so its resource name is looked up as written.
/// </summary>
internal class resfinder
{
}
