// Stand-in for the member's image hosts: one blank PNG serves as ID card, promotion, seal and wallet icon.
namespace Dradanor.Server;

public static class Images
{
    public static readonly byte[] BlankPng = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAQAAAC1HAwCAAAAC0lEQVR42mNkYAAAAAYAAjCB0C8AAAAASUVORK5CYII=");
}
