using ServiceToolUart;
using ServiceToolUart.Manager;
using Xunit;

namespace ServiceToolUart.Tests;

/// <summary>
/// The start's own logic: the shipped equipment and model lists.
/// </summary>
public class StartTests
{
    [Fact]
    public void ShippedEquipmentAndModelListsAreRead()
    {
        var equipments = new EquipmentManager().Read();
        var models = new SelectModelManager().Read();

        Assert.Equal(2, equipments.GetEquipmentCollection(EquipmentType.Indoor).Count);
        Assert.Equal(2, models.GetColumList(0).Count);
        Assert.All(models.GetColumList(0), m => Assert.NotNull(equipments.GetEquipment(EquipmentType.Indoor, int.Parse(m.Type))));
    }
}
