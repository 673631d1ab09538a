/*
 * Extends the FullScreenCommands flags with a check that every bit of query is set in item, so a
 * zero query always matches.
 */
namespace SlideShowProject {
public static class FullScreenCommandsHelper {
  public static bool HasFlag(this FullScreenCommands item, FullScreenCommands query) {
    return (item & query) == query;
  }
}
} 
