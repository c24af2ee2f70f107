namespace TaiPE_Lib
{
    // Facet ids of the personality database (tblValues.idFacet), NEO-PI-R order O, C, E, A, N.
    public enum values
    {
        fantasy = 1, aesthetics = 2, feelings = 3, ideas = 5, values = 6,
        competence = 7, order = 8, dutifulness = 9, achievement = 10, selfdiscipline = 11, deliberation = 12,
        warmth = 13, greg = 14, assert = 15, activity = 16, posemo = 18,
        trust = 19, straightfwd = 20, altruism = 21, compliance = 22, modesty = 23, tendermind = 24,
        anxiety = 25, angryhost = 26, depression = 27, scons = 28, impulsive = 29, vulner = 30
    }
}
