/// <summary>
/// Orders five stages, Start through three actions to End, numbered zero-four.
/// </summary>
public enum Stages {
    Start,
    Action1,
    Action2,
    Action3,
    End
}
