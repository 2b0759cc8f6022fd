public static class StringTable {
    public static string Text = "https://downloads.example/tasker/to/";
}
