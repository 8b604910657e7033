-- The fewest rows that let each program start.
INSERT INTO Practice (PracticeId, BiomEnabled) VALUES (0, 0);
