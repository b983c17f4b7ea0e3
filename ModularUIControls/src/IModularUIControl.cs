/*
 * Common contract through which a host reads, labels and identifies each control.
 */
namespace ModularUIControls
{
    public interface IModularUIControl
    {
        object Value { get; set; }

        string Label { get; set; }

        string Key { get; set; }
    }
}
