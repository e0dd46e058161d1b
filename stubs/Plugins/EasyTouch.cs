// Stand-in for EasyTouch's gesture (HedgehogTeam.EasyTouch.Gesture): the scripts' OnTap(Gesture)
// handlers take one and read nothing from it; the console Player taps with a new Gesture.
namespace HedgehogTeam.EasyTouch {

    public class Gesture {
    }
}
