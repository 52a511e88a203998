using System.Linq;
using Fish;
using UnityEngine;
using Xunit;

// Position's seat rotation: the local player always sits at the bottom; sitting at 3 or 4 turns the table half round.
[Collection("engine")]
public class PositionTests
{
    [Fact]
    public void UpperSeatTurnsTheTableHalfRound()
    {
        // Game.seatId is static and shared with other engine tests, so it is restored in finally.
        int saved = Game.seatId;
        try
        {
            Game.seatId = 2;
            // From seat 2 every seat keeps its number and points are unchanged.
            Assert.Equal(new[] { 1, 2, 3, 4 }, new[] { 1, 2, 3, 4 }.Select(Position.GetRelativeSeat));
            Assert.Equal(new Vector2(3, -1), Position.ConvertPtView(new Vector3(3, -1, 0)));

            Game.seatId = 3;
            Assert.Equal(new[] { 3, 4, 1, 2 }, new[] { 1, 2, 3, 4 }.Select(Position.GetRelativeSeat));
            // GetSeatIdByRelativeSeat undoes GetRelativeSeat.
            Assert.Equal(1, Position.GetSeatIdByRelativeSeat(Position.GetRelativeSeat(1)));
            // From seat 3 seats shift by two and the point is negated: (3, -1) becomes (-3, 1).
            Assert.Equal(new Vector2(-3, 1), Position.ConvertPtView(new Vector3(3, -1, 0)));
            Assert.Equal(0, Position.GetRelativeSeat(0)); // no seat stays no seat
        }
        finally { Game.seatId = saved; }
    }
}
