using UnityEngine;

public class Responses {

    /// <summary>
    /// GameManager picks a response from these lists at random. Each list should stay non-empty,
    /// since picking from an empty list would fail.
    /// </summary>
    public static string[] Positive =
    {
        "Awesome! Thanks!!",
        "You are the best barista on the planet!",
        "You are amazing!",
        "I'll be back for more coffee.",
        "Cool, have a great day!",
        "Perfection.",
        "Precisely what I wanted, good job.",
        "Thanks for making my day!",
        "This is just what I needed."
    };

    public static string[] WrongCoffee =
    {
        "This is not what I ordered...",
        "You need more practice pal.",
        "What did you put in my coffee??",
        "Listen to what I order carefully next time.",
        "May be I didn't make it clear.",
        "Did you give me someone else's coffee?",
        "Ugh... that doesn't taste right."
    };

    public static string[] Timeout =
    {
        "You are doing it too slow",
        "I think I'm going to another place for coffee",
        "You need more practice pal.",
        "Come on, I don't have all day."
    };
}
