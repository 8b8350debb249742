public class Blob : AEnemy {
}
