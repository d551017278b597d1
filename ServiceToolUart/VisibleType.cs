/*
 * Visibility levels with five distinct values, Normal 0 to Both 4; every other name aliases Both,
 * AllwaysHidden, Engineer or User.
 */
namespace ServiceToolUart
{
    public enum VisibleType
    {
        Normal,
        User,
        Engineer,
        AllwaysHidden,
        Both,
        Visible = Both,
        Assignment = Both,
        AlwaysHide = AllwaysHidden,
        Hide = AllwaysHidden,
        AlwaysVisible = Both,
        AlwaysCollapsed = AllwaysHidden,
        VisibleIfPermitted = Engineer,
        VisibleIfForbidden = User,
    }

}
