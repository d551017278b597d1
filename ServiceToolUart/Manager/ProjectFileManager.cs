/*
 * Reads and writes project files as XML, and stamps the application file version on each write.
 */
using ServiceToolUart.Common.Utils;
using ServiceToolUart.Entity;

namespace ServiceToolUart.Manager;

public class ProjectFileManager
{
    public ProjectEntity Read(string filePath)
    {
        var loader = new GenericXmlSerializer<ProjectEntity>();

        // プロジェクトファイルを読み込めないときは新規作成する
        var entity = loader.ReadObject(filePath);
        // A file that cannot be read yields a new ProjectEntity instead of null.
        if (entity == null)
        {
            entity = new ProjectEntity();
        }

        return entity;
    }

    /// <summary>
    /// Overwrites Version on the entity that was passed in before serializing, so the caller's
    /// object changes as well.
    /// </summary>
    public void Write(string filePath,ProjectEntity entity)
    {
        // バージョン情報を取得する
        entity.Version = AppUtils.GetFileVersion();
        var serializer = new GenericXmlSerializer<ProjectEntity>();
        serializer.WriteObject(filePath, entity);
    }
}
