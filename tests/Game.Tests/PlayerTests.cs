using UnityEngine;
using Xunit;

public class PlayerTests
{
}
