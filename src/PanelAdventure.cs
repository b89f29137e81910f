/*
 * Adds no members to UIPanel; it exists only as a distinct panel type.
 */
using Framework.UI;

public class PanelAdventure : UIPanel
{
}
