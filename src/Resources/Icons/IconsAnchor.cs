/*
 * Empty type whose namespace and assembly locate the embedded icon resources.
 */
namespace RamMachine.Resources.Icons {
    class IconsAnchor { }
}
