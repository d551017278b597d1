/*
 * Reads the model definition XML and answers questions about the outdoor capacity groups of a
 * system type. Each question goes through GetOutdoorModel, which reads the file again on every
 * call and picks the first outdoor model with that SystemType. The questions differ in how they
 * report a missing model: 0, false with matchNo -1, or an ArgumentException.
 */
using ServiceToolUart.Common.Utils;
using ServiceToolUart.Entity;
using ServiceToolUart.Extensions;

namespace ServiceToolUart.Manager;

public class ModelManager
{
    public Model Read()
    {
        var path = this.GetDefaultPath();
        return this.Read(path);
    }

    public Model Read(string filePath)
    {
        var loader = new GenericXmlSerializer<Model>();
        // Returns whatever the serializer gives without a null check; GetOutdoorModel handles a
        // null model.
        return loader.ReadObject(filePath);
    }

    /// <summary>
    /// 室外機容量グループ数を取得する
    /// </summary>
    public int GetOutdoorGroupCount(int systemType)
    {
        OutdoorModel outdoor = this.GetOutdoorModel(systemType);
        if (outdoor == null)
        {
            return 0;
        }
        return outdoor.Groups.Count;
    }

    /// <summary>
    /// 室外機容量単一グループの容量Noを取得する
    /// </summary>
    public int GetOutdoorSingleGroupNo(int systemType)
    {
        OutdoorModel outdoor = this.GetOutdoorModel(systemType);
        if (outdoor == null)
        {
            // 機種系統が見つからないとき
            throw new ArgumentException($"モデルが存在しません。{nameof(systemType)}:{systemType}");
        }
        // Single throws InvalidOperationException unless the model has exactly one group.
        return outdoor.Groups.Single().No;
    }

    /// <summary>
    /// 室外機容量グループの適応検査を行う
    /// </summary>
    public bool HasSelectGroupCompatibility(int systemType,int selectNo,int searchNo)
    {
        // True only when the group numbered selectNo lists searchNo in its CompatibilityNo.
        OutdoorModel outdoor = this.GetOutdoorModel(systemType);
        if (outdoor == null)
        {
            // 機種系統が見つからないとき
            return false;
        }

        // 室外機容量グループ情報数分繰り返す
        return outdoor.Groups.Any(g => g.No == selectNo && g.CompatibilityNo.Any(n => n == searchNo));
    }

    /// <summary>
    /// 室外機容量グループのヒット検査を行う
    /// </summary>
    public bool TryGetOutdoorGroup(int systemType,int searchNo, ref int matchNo)
    {
        OutdoorModel outdoor = this.GetOutdoorModel(systemType);
        if (outdoor == null)
        {
            // 機種系統が見つからないとき
            matchNo = -1;
            return false;
        }

        // An exact group number wins over the compatibility lists. Example: with groups No 1 [3,4]
        // and No 2 [4], searching 2 gives 2, and searching 4 gives 1 because that group lists it
        // first.
        if (outdoor.Groups.Any(g => g.No == searchNo))
        {
            // 検索先と検索文字が等しいとき
            matchNo = searchNo;
            return true;
        }

        // Otherwise matchNo comes from the first group whose CompatibilityNo contains searchNo,
        // with -1 passed to GetOrDefault as the default; the method succeeds only when matchNo
        // ends above -1.
        matchNo = outdoor.Groups.FirstOrDefault(g => g.CompatibilityNo.Any(n => n == searchNo)).GetOrDefault(x => x.No, -1);
        return matchNo > -1;
    }

    private string GetDefaultPath()
    {
        return LocalizeUtil.GetLocalizedPath("Model", false);
    }

    private OutdoorModel GetOutdoorModel(int systemType)
    {
        // Because the file is read on every call, any change to it shows up in the next query.
        var model = this.Read();
        if (model == null)
        {
            return null;
        }

        return model.OutdoorModels.FirstOrDefault(m => m.SystemType == systemType);
    }
}
