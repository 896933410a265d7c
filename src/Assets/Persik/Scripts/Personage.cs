// the name is the client's prefab in Resources/Clients
public enum Personage
{
    DogBoy,
    CatGirl,
    GirafeBoy,
    GirafeGirl,
    HrinoBoy,
    HrinoGirl,
    PandaBoy,
    RacoonBoy
}
