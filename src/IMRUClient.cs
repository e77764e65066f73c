/// <summary>
/// MRUManager calls OpenMRUFile with the full path of a clicked entry.
/// </summary>
public interface IMRUClient
{
    void OpenMRUFile(string fileName);
}
